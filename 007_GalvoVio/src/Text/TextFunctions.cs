using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GalvoVio
{
    public class TextFunctions
    {
        /// <summary>
        /// Draws the text centred on Location, both ways.
        /// </summary>
        public static void DrawJustifiedText(string Text, float Scale, Vector2 Location, Color Colour, float Alpha, SpringFont font, SpriteBatch spritebatch, bool DropShadow = false, bool UpperCase = false)
        {
            if (UpperCase)
            {
                Text = Text.ToUpper();
            }
            DrawText(Text, Scale, Location - font.Measure(Text, Scale) * 0.5f, Colour, Alpha, font, spritebatch, DropShadow);
        }

        /// <summary>
        /// Draws the text with a shadow, starting at Location.X, or ending there when
        /// RightJustify, centred on Location.Y.
        /// </summary>
        public static void DrawTextWithDropShadow(string Text, float Scale, Vector2 Location, Color Colour, float Alpha, SpringFont font, SpriteBatch spritebatch, bool UpperCase, bool RightJustify)
        {
            if (UpperCase)
            {
                Text = Text.ToUpper();
            }
            Vector2 size = font.Measure(Text, Scale);
            Vector2 topleft = new Vector2(RightJustify ? Location.X - size.X : Location.X, Location.Y - size.Y * 0.5f);
            DrawText(Text, Scale, topleft, Colour, Alpha, font, spritebatch, true);
        }

        /// <summary>
        /// The shadow is the text in half-transparent black, one scaled pixel down and right.
        /// </summary>
        internal static void DrawText(string Text, float Scale, Vector2 TopLeft, Color Colour, float Alpha, SpringFont font, SpriteBatch spritebatch, bool DropShadow)
        {
            if (DropShadow)
            {
                font.Draw(spritebatch, Text, Scale, TopLeft + new Vector2(Scale), Color.Black * (Alpha * 0.5f));
            }
            font.Draw(spritebatch, Text, Scale, TopLeft, Colour * Alpha);
        }
    }
}
