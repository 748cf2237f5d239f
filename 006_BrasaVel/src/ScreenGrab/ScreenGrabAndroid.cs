/*
 * Writes a render target to a numbered PNG in a folder and then shares that file once.
 * SaveScreenShot unbinds the target, saves and disposes it, and sets a flag. ShareScreenShot acts
 * only while that flag is set and then clears it, so each save allows one share.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Android.Graphics;

namespace BrasaVel.ScreenGrab
{
    class ScreenGrabAndroid
    {
        RenderTarget2D screenshot;
        string dir;
        int name;
        bool sharing;
        public void TakeScreenShot(GraphicsDevice gd)
        {

        }

        public void SaveScreenShot(GraphicsDevice gd)
        {
            gd.SetRenderTarget(null);
            using (System.IO.FileStream fileStream = new System.IO.FileStream(dir + "/" + name.ToString() + ".png", System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite))
            {
                screenshot.SaveAsPng(fileStream, screenshot.Width, screenshot.Height);
                screenshot.Dispose();
            }
            sharing = true;
        }

        public void ShareScreenShot()
        {
            if (sharing)
            {
                BrasaVel.Share.GenericShareAndroid gen = new Share.GenericShareAndroid();
                gen.ShareImage(dir, name.ToString() + ".png");
                sharing = false;
            }
        }
    }
}
