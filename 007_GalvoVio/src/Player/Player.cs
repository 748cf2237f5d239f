using GalvoVio.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace SEngine.Player
{
    /// <summary>
    /// One player's input, which the host refreshes once a frame with Update: touches (on
    /// desktop the mouse acts as the touch) and gamepads.
    /// </summary>
    public class Player
    {
        /// <summary>
        /// The touch input of the newest Player, for code that is handed no player.
        /// </summary>
        public static TouchInput TouchInputRef;

        public TouchInput touchinput;
        public GenericInput genericinput;
        private GraphicsDevice graphicsdevice;

        /// <summary>
        /// The device's back buffer is the window the mouse moves over; touch positions are
        /// scaled from it to the reference screen.
        /// </summary>
        public Player(GraphicsDevice _graphicsdevice)
        {
            graphicsdevice = _graphicsdevice;
            touchinput = new TouchInput();
            genericinput = new GenericInput();
            TouchInputRef = touchinput;
        }

        public void Update(float DeltaTime)
        {
            touchinput.UpdateTouchInput(Mouse.GetState(), graphicsdevice.PresentationParameters.BackBufferWidth, graphicsdevice.PresentationParameters.BackBufferHeight);
            genericinput.UpdateGenericInput();
        }
    }
}
