using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace GalvoVio.Input
{
    /// <summary>
    /// Gamepads. GamePadStates holds every pad's state of this frame, refreshed by
    /// UpdateGenericInput, which Player.Update calls once a frame.
    /// </summary>
    public class GenericInput
    {
        public static GamePadState[] GamePadStates = new GamePadState[4];

        /// <summary>
        /// A button of any connected pad went down this frame.
        /// </summary>
        public bool AnyButtonPressedThisFrame;
        /// <summary>
        /// The left stick of the first connected pad that has it off centre, else zero.
        /// </summary>
        public Vector2 LStick_Raw;

        public void UpdateGenericInput()
        {
            AnyButtonPressedThisFrame = false;
            LStick_Raw = Vector2.Zero;
            for (int i = 0; i < GamePadStates.Length; i++)
            {
                GamePadState last = GamePadStates[i];
                GamePadStates[i] = GamePad.GetState(i);
                if (GamePadStates[i].IsConnected)
                {
                    foreach (Microsoft.Xna.Framework.Input.Buttons button in System.Enum.GetValues(typeof(Microsoft.Xna.Framework.Input.Buttons)))
                    {
                        if (GamePadStates[i].IsButtonDown(button) && !last.IsButtonDown(button))
                        {
                            AnyButtonPressedThisFrame = true;
                        }
                    }
                    if (LStick_Raw == Vector2.Zero)
                    {
                        LStick_Raw = GamePadStates[i].ThumbSticks.Left;
                    }
                }
            }
        }
    }
}
