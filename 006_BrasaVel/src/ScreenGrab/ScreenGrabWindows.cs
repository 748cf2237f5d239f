/*
 * Has one screen capture method, which always returns null.
 */
using Spring.Comms;
using Microsoft.Xna.Framework.Graphics;
namespace BrasaVel.ScreenGrab
{
    class ScreenGrabWindows
    {
        public Microsoft.Xna.Framework.Graphics.Texture2D GetScreenShotNow(GraphicsDevice gfxdevice)
        {
            return null;
        }
    }
}
