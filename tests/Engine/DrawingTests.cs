/*
 * Renders through a shared OffscreenGame and checks the pixels: where a GameObject lands and in
 * what colour, whether SpringFont text fills the box MeasureString gives, how a ParagraphTeletext
 * wraps, and how mouse presses become taps scaled to reference coordinates. LitBounds turns a
 * 1024-wide frame into the box around its bright pixels, which most tests compare with expected
 * edges.
 */
using System;
using GalvoVio;
using GalvoVio.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using SEngine.Player;
using Xunit;

namespace Tests.Engine
{
    [Collection("Offscreen drawing")]
    public class DrawingTests
    {
        private OffscreenGame offscreen;

        public DrawingTests(OffscreenGame _offscreen)
        {
            offscreen = _offscreen;
        }

        /// <summary>
        /// The box around the pixels brighter than half, or null when none are.
        /// </summary>
        private static Rectangle? LitBounds(Color[] pixels)
        {
            // Starts inverted so the first lit pixel sets all four edges; right stays -1 when none
            // is lit.
            int left = int.MaxValue, top = int.MaxValue, right = -1, bottom = -1;
            for (int i = 0; i < pixels.Length; i++)
            {
                if (pixels[i].R > 128)
                {
                    // Rows are 1024 pixels wide, so index 220 * 1024 + 310 is x 310, y 220.
                    int x = i % 1024, y = i / 1024;
                    left = Math.Min(left, x); right = Math.Max(right, x);
                    top = Math.Min(top, y); bottom = Math.Max(bottom, y);
                }
            }
            // Edges are inclusive: a single lit pixel at (5, 5) gives a 1 by 1 box at (5, 5).
            return right < 0 ? null : new Rectangle(left, top, right - left + 1, bottom - top + 1);
        }

        [Fact]
        public void GameObjectLandsAtItsLocationInItsColour()
        {
            var box = new GameObject();
            box.DrawRect = new Rectangle(0, 0, 1, 1);
            box.SetDrawOriginToCentre();
            box.SetAllColours(1f, 0f, 0f);
            box.vLocation = new Vector2(300, 200);

            // The offset (10, 20) moves the location (300, 200) to (310, 220), and the size (40,
            // 30) stretches the 1 by 1 rectangle around that centre.
            Color[] pixels = offscreen.Render(sb => box.Draw(sb, offscreen.WhitePixel, new Vector2(10, 20), new Vector2(40, 30)));

            // Centred on (310, 220): 40 wide from 290, 30 high from 205.
            Assert.Equal(Color.Red, pixels[220 * 1024 + 310]);
            Assert.Equal(new Rectangle(290, 205, 40, 30), LitBounds(pixels));
        }

        [Fact]
        public void SpringFontDrawsGlyphsWhereMeasureStringSays()
        {
            var font = new SpringFont();
            // Measured at scale 1 and multiplied by the drawing scale of 4, the size the bounds
            // below are checked against.
            Vector2 size = SpringFontUtil.MeasureString("HELLO", font) * 4f;

            Color[] pixels = offscreen.Render(sb => TextFunctions.DrawJustifiedText("hello", 4f, new Vector2(512, 384), Color.White, 1f, font, sb, false, true));

            // The glyphs fill the measured box, centred on (512, 384), to within a few pixels.
            Rectangle lit = LitBounds(pixels).Value;
            // Each side may fall up to 6 pixels inside the measured half-width but at most 1 pixel
            // outside it.
            Assert.InRange(lit.Left, 512 - size.X / 2 - 1, 512 - size.X / 2 + 6);
            Assert.InRange(lit.Right, 512 + size.X / 2 - 6, 512 + size.X / 2 + 1);
            // Vertically the text must span the centre line, reaching no more than 1 pixel beyond
            // the measured half-height.
            Assert.InRange(lit.Top, 384 - size.Y / 2 - 1, 384);
            Assert.InRange(lit.Bottom, 384, 384 + size.Y / 2 + 1);
        }

        [Fact]
        public void ParagraphWrapsALongTextWithinItsWidth()
        {
            var font = new SpringFont();
            var line = new ParagraphTeletext(false);
            line.SetUpParagraph(font, "ONE LINE", 300, 3f, 1f);
            var paragraph = new ParagraphTeletext(false);
            paragraph.SetUpParagraph(font, "A long text that cannot stand on one line of this width~and a forced break", 300, 3f, 1f);
            paragraph.AutoCompleteParagraph();

            // One line's height is the unit: the long text plus the forced break must take at
            // least four lines at width 300.
            Assert.True(paragraph.GetHeightOfParagraph() >= 4 * line.GetHeightOfParagraph());
            Color[] pixels = offscreen.Render(sb => paragraph.DrawParagraphTeletext(font, sb, new Vector2(100, 50), false));
            Rectangle lit = LitBounds(pixels).Value;
            Assert.InRange(lit.Left, 100, 110);
            // The right edge may reach 401 at most, one past origin 100 plus width 300.
            Assert.InRange(lit.Right, 300, 401);
            // The last lit row lies in the lower quarter of the paragraph's height below y 50.
            Assert.InRange(lit.Bottom, 50 + paragraph.GetHeightOfParagraph() * 0.75f, 50 + paragraph.GetHeightOfParagraph());
        }

        [Fact]
        public void MouseClickBecomesATapInReferenceCoordinates()
        {
            var player = new Player(offscreen.GraphicsDevice);
            player.Update(0.016f);
            // A negative X stands for no touch; nothing is pressed before the first update.
            Assert.True(player.touchinput.TouchLocation.X < 0);

            // The back buffer is 512 by 384, half the reference screen.
            var pressed = new MouseState(128, 96, 0, ButtonState.Pressed, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released);
            var released = new MouseState(130, 100, 0, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released);
            // A press at (128, 96) on the 512 by 384 buffer doubles to (256, 192) and sets both
            // the tap and the touch location.
            player.touchinput.UpdateTouchInput(pressed, 512, 384);
            Assert.Equal(new Vector2(256, 192), player.touchinput.MultiTouchTapArray[0]);
            Assert.Equal(new Vector2(256, 192), player.touchinput.TouchLocation);
            Assert.True(player.touchinput.ReleaseTapArray[0].X < 0);

            // A press that is still held is not a new tap, so the tap slot goes back to a negative
            // X.
            player.touchinput.UpdateTouchInput(pressed, 512, 384);
            Assert.True(player.touchinput.MultiTouchTapArray[0].X < 0);

            // The release at (130, 100) doubles to (260, 200), read through the static
            // Player.TouchInputRef; the last frame's location stays (256, 192), and the current
            // touch clears.
            player.touchinput.UpdateTouchInput(released, 512, 384);
            Assert.Equal(new Vector2(260, 200), Player.TouchInputRef.ReleaseTapArray[0]);
            Assert.Equal(new Vector2(256, 192), Player.TouchInputRef.GetTouchLocationLastFrame());
            Assert.True(player.touchinput.TouchLocation.X < 0);
        }
    }
}
