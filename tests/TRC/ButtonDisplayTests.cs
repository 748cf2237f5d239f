using System.Collections.Generic;
using System.Linq;
using GalvoVio;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Tests.Engine;
using TRC_Helper;
using TRC_Helper.ControllerUI;
using Xunit;

namespace Tests.TRC
{
    [Collection("Offscreen drawing")]
    public class ButtonDisplayTests
    {
        private OffscreenGame offscreen;

        public ButtonDisplayTests(OffscreenGame _offscreen)
        {
            offscreen = _offscreen;
        }

        /// <summary>
        /// A blue sheet with one red cell, drawn by a 3 times scaled button centred at (300, 300):
        /// returns the box of the red pixels on screen.
        /// </summary>
        private Rectangle DrawnRed(Rectangle cell, ControllerType controllertype, ButtonStyle buttonstyle, ControllerButton button)
        {
            var sheet = new Texture2D(offscreen.GraphicsDevice, 272, 80);
            sheet.SetData(Enumerable.Range(0, 272 * 80).Select(i => cell.Contains(i % 272, i / 272) ? Color.Red : Color.Blue).ToArray());
            var display = new TRC_ButtonDisplay(3f);
            display.SetAsStaticButton(controllertype, buttonstyle, button);
            display.vLocation = new Vector2(300, 300);

            Color[] pixels = offscreen.Render(sb => display.DrawTRC_ButtonDisplay(sb, sheet, Vector2.Zero));
            int[] red = Enumerable.Range(0, pixels.Length).Where(i => pixels[i].R > 128 && pixels[i].B < 128).ToArray();
            int left = red.Min(i => i % 1024), top = red.Min(i => i / 1024);
            return new Rectangle(left, top, red.Max(i => i % 1024) - left + 1, red.Max(i => i / 1024) - top + 1);
        }

        [Fact]
        public void SwitchXboxAndPSButtonsDrawTheirCells()
        {
            // Switch A, small outline, pressed: the 10x10 cell at (44, 0), drawn 30x30.
            Rectangle drawn = DrawnRed(new Rectangle(44, 0, 10, 10), ControllerType.Switch, ButtonStyle.Small_SimpleOutline, ControllerButton.A);
            Assert.InRange(drawn.Left, 284, 286);
            Assert.InRange(drawn.Top, 284, 286);
            Assert.InRange(drawn.Width, 29, 31);
            Assert.InRange(drawn.Height, 29, 31);

            // Xbox A, super small, pressed: the 10x10 cell at (253, 0), 44 right of its released cell
            // as for the other face buttons.
            drawn = DrawnRed(new Rectangle(253, 0, 10, 10), ControllerType.Xbox, ButtonStyle.SuperSmall, ControllerButton.A_Button);
            Assert.InRange(drawn.Left, 284, 286);
            Assert.InRange(drawn.Width, 29, 31);

            // PS square, small, pressed: the 10x10 cell at (88, 0), 44 left of its released cell as
            // for the other face buttons.
            drawn = DrawnRed(new Rectangle(88, 0, 10, 10), ControllerType.PS, ButtonStyle.Small_SimpleOutline, ControllerButton.A);
            Assert.InRange(drawn.Left, 284, 286);
            Assert.InRange(drawn.Width, 29, 31);
        }

        [Fact]
        public void LargestSizeLooksAtEveryStepOfTheAnimation()
        {
            var display = new TRC_ButtonDisplay(1f);
            display.SetUpAnimation(new List<ControllerAnim>
            {
                new ControllerAnim(ControllerButton.A, ControllerType.Switch, ButtonStyle.SuperSmall, 0.5f),
                new ControllerAnim(ControllerButton.A_Button, ControllerType.Xbox, ButtonStyle.Large_FlatShaded, 0.5f),
            });

            Assert.Equal(new Vector2(64, 64), display.GetMaxSizeOfAnimation_AtScaleOne());
        }

        [Fact]
        public void AStaticButtonGivenAnAnimationPlaysIt()
        {
            var display = new TRC_ButtonDisplay(1f);
            display.SetAsStaticButton(ControllerType.Switch, ButtonStyle.SuperSmall, ControllerButton.A);
            display.SetUpAnimation(new List<ControllerAnim>
            {
                new ControllerAnim(ControllerButton.A, ControllerType.Switch, ButtonStyle.SuperSmall, 0.5f),
                new ControllerAnim(ControllerButton.A_Button, ControllerType.Xbox, ButtonStyle.Large_FlatShaded, 0.5f),
            });

            display.UpdateTRC_ButtonDisplay(0.6f);
            Assert.Equal(new Rectangle(622, 0, 64, 64), display.DrawRect);
        }
    }
}
