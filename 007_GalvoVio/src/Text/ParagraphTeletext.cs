using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GalvoVio.Text
{
    /// <summary>
    /// A paragraph word-wrapped to a width, with '~' as a line break, revealed like a typewriter:
    /// each draw shows one more character until AutoCompleteParagraph shows them all. linemaker
    /// holds the text's colour and alpha.
    /// </summary>
    public class ParagraphTeletext
    {
        public GameObject linemaker = new GameObject();
        private bool DropShadow;
        private bool UpperCase;

        private SpringFont font;
        private string Text;
        private float Width;
        private float Scale;
        private float LineHeightMultiplier;

        private List<string> Lines = new List<string>();
        private int CharactersShown;
        private int CharacterCount;

        public ParagraphTeletext(bool _DropShadow)
        {
            DropShadow = _DropShadow;
        }

        /// <summary>
        /// Width is on the reference screen, at the given scale: no line is drawn wider, unless
        /// a single word is.
        /// </summary>
        public void SetUpParagraph(SpringFont _font, string _Text, float _Width, float _Scale, float _LineHeightMultiplier)
        {
            font = _font;
            Text = _Text;
            Width = _Width;
            Scale = _Scale;
            LineHeightMultiplier = _LineHeightMultiplier;
            CharactersShown = 0;
            WrapLines();
        }

        /// <summary>
        /// As SetUpParagraph, but the scale shrinks until the widest word fits the width too.
        /// Returns the scale used.
        /// </summary>
        public float SetUpParagraphScaleCorrect(SpringFont _font, string _Text, float _Width, float _Scale, float _LineHeightMultiplier)
        {
            float widest = 0;
            foreach (string word in _Text.Replace('~', ' ').Split(' '))
            {
                widest = MathHelper.Max(widest, _font.Measure(UpperCase ? word.ToUpper() : word, _Scale).X);
            }
            if (widest > _Width)
            {
                _Scale *= _Width / widest;
            }
            SetUpParagraph(_font, _Text, _Width, _Scale, _LineHeightMultiplier);
            return _Scale;
        }

        /// <summary>
        /// Upper case is wider, so the lines are wrapped again.
        /// </summary>
        public void SetUpperCase(bool _UpperCase)
        {
            UpperCase = _UpperCase;
            if (font != null)
            {
                WrapLines();
            }
        }

        public void AutoCompleteParagraph()
        {
            CharactersShown = CharacterCount;
        }

        public float GetHeightOfParagraph()
        {
            return Lines.Count * font.GetLineHeight(Scale) * LineHeightMultiplier;
        }

        /// <summary>
        /// Lines go down from Location.Y, each starting at Location.X, or centred on it when
        /// Centre.
        /// </summary>
        public void DrawParagraphTeletext(SpringFont _font, SpriteBatch spritebatch, Vector2 Location, bool Centre)
        {
            if (CharactersShown < CharacterCount)
            {
                CharactersShown++;
            }
            int left = CharactersShown;
            float lineheight = _font.GetLineHeight(Scale) * LineHeightMultiplier;
            for (int i = 0; i < Lines.Count && left > 0; i++)
            {
                string line = Lines[i];
                Vector2 position = new Vector2(Location.X, Location.Y + i * lineheight);
                if (Centre)
                {
                    position.X -= _font.Measure(line, Scale).X * 0.5f;
                }
                TextFunctions.DrawText(line.Substring(0, System.Math.Min(left, line.Length)), Scale, position, linemaker.GetColour(), linemaker.fAlpha, _font, spritebatch, DropShadow);
                left -= line.Length;
            }
        }

        private void WrapLines()
        {
            bool complete = CharactersShown >= CharacterCount && CharacterCount > 0;
            Lines.Clear();
            CharacterCount = 0;
            foreach (string part in (UpperCase ? Text.ToUpper() : Text).Split('~'))
            {
                string line = "";
                foreach (string word in part.Split(' '))
                {
                    string longer = line.Length == 0 ? word : line + " " + word;
                    if (line.Length > 0 && font.Measure(longer, Scale).X > Width)
                    {
                        AddLine(line);
                        line = word;
                    }
                    else
                    {
                        line = longer;
                    }
                }
                AddLine(line);
            }
            if (complete)
            {
                CharactersShown = CharacterCount;
            }
        }

        private void AddLine(string line)
        {
            Lines.Add(line);
            CharacterCount += line.Length;
        }
    }
}
