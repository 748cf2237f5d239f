/*
 * Pairs a captured texture with the name it is looked up by and a flag saying whether it was to be
 * saved to disc.
 */
using Microsoft.Xna.Framework.Graphics;

namespace BrasaVel.ScreenGrab
{
    class ScreenShot
    {
  
        public Texture2D texture;
        public string ReferenceName;
        bool WillSave;
       

        public ScreenShot(Texture2D _texture, string _ReferenceName, bool _WillSave)
        {
            texture = _texture;
            ReferenceName = _ReferenceName;
            WillSave = _WillSave;
        }


    }
}
