using System.IO;
using FontStashSharp;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GalvoVio
{
    /// <summary>
    /// The game's font. Text at scale 1 is 8 pixels high on the reference screen, so the usual
    /// scales of 2.5 to 5 give 20 to 40 pixel text. Glyphs come from Debian's DejaVu Sans Bold
    /// (package fonts-dejavu-core), rendered at each size as it is first used.
    /// </summary>
    public class SpringFont
    {
        private const string FontFile = "/usr/share/fonts/truetype/dejavu/DejaVuSans-Bold.ttf";
        private const float PixelsAtScaleOne = 8f;
        /// <summary>
        /// MeasureString measures at this size and scales down, so that widths grow exactly with
        /// the scale.
        /// </summary>
        private const float MeasureScale = 8f;

        private FontSystem fontsystem = new FontSystem();

        public SpringFont()
        {
            fontsystem.AddFont(File.ReadAllBytes(FontFile));
        }

        internal SpriteFontBase GetFont(float scale)
        {
            return fontsystem.GetFont(PixelsAtScaleOne * scale);
        }

        /// <summary>
        /// Size of the text drawn at the given scale.
        /// </summary>
        internal Vector2 Measure(string text, float scale)
        {
            return GetFont(MeasureScale).MeasureString(text) * (scale / MeasureScale);
        }

        internal float GetLineHeight(float scale)
        {
            return GetFont(MeasureScale).LineHeight * (scale / MeasureScale);
        }

        internal void Draw(SpriteBatch spritebatch, string text, float scale, Vector2 topleft, Color colour)
        {
            spritebatch.DrawString(GetFont(scale), text, topleft, colour);
        }
    }

    public class SpringFontUtil
    {
        /// <summary>
        /// Size of the text at scale 1; multiply by the scale it is drawn at.
        /// </summary>
        public static Vector2 MeasureString(string text, SpringFont font)
        {
            return font.Measure(text, 1f);
        }
    }
}
