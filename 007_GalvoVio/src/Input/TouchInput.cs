using GalvoVio;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace GalvoVio.Input
{
    /// <summary>
    /// Touches of the current frame in reference screen coordinates (Sengine.ReferenceScreenRes).
    /// An entry with a negative X means none; callers move a tap to -1000 to use it up. Index 0
    /// is the first finger, here the mouse's left button.
    /// </summary>
    public class TouchInput
    {
        public const int MaxTouches = 10;
        public static readonly Vector2 NoTouch = new Vector2(-1, -1);

        /// <summary>
        /// Where each finger is down now.
        /// </summary>
        public Vector2[] MultiTouchTouchLocations = NewArray();
        /// <summary>
        /// Where each finger came down this frame.
        /// </summary>
        public Vector2[] MultiTouchTapArray = NewArray();
        /// <summary>
        /// Where each finger was lifted this frame.
        /// </summary>
        public Vector2[] ReleaseTapArray = NewArray();
        /// <summary>
        /// The first finger now.
        /// </summary>
        public Vector2 TouchLocation = NoTouch;
        private Vector2 TouchLocationLastFrame = NoTouch;

        private static Vector2[] NewArray()
        {
            Vector2[] array = new Vector2[MaxTouches];
            for (int i = 0; i < MaxTouches; i++)
            {
                array[i] = NoTouch;
            }
            return array;
        }

        public Vector2 GetTouchLocationLastFrame()
        {
            return TouchLocationLastFrame;
        }

        /// <summary>
        /// Takes the mouse as seen over a window of the given size.
        /// </summary>
        public void UpdateTouchInput(MouseState mouse, int WindowWidth, int WindowHeight)
        {
            TouchLocationLastFrame = TouchLocation;
            Vector2 position = new Vector2(mouse.X * Sengine.ReferenceScreenRes.X / WindowWidth, mouse.Y * Sengine.ReferenceScreenRes.Y / WindowHeight);
            bool down = mouse.LeftButton == ButtonState.Pressed;
            bool wasdown = TouchLocationLastFrame.X >= 0;

            TouchLocation = down ? position : NoTouch;
            MultiTouchTouchLocations = NewArray();
            MultiTouchTapArray = NewArray();
            ReleaseTapArray = NewArray();
            MultiTouchTouchLocations[0] = TouchLocation;
            if (down && !wasdown)
            {
                MultiTouchTapArray[0] = position;
            }
            if (!down && wasdown)
            {
                ReleaseTapArray[0] = position;
            }
        }
    }
}
