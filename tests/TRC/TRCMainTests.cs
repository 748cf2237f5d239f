using System;
using System.Collections.Generic;
using System.Linq;
using GalvoVio;
using GalvoVio.Input;
using GalvoVio.Localization;
using GalvoVio.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SEngine.Player;
using Tests.Engine;
using TRC_Helper;
using TRC_Helper.MessageRenderer;
using TRC_Helper.MessageRenderer.Alert;
using TRC_Helper.Notifications;
using Xunit;

namespace Tests.TRC
{
    /// <summary>
    /// The TRC helper as a game runs it: TRC_Main updated and drawn once a frame, offscreen, with
    /// the sheet's white pixel at (0,0). TRC_Main is static, so these share the drawing collection.
    /// </summary>
    [Collection("Offscreen drawing")]
    public class TRCMainTests
    {
        private OffscreenGame offscreen;
        private SpringFont font = new SpringFont();
        private Player player;

        public TRCMainTests(OffscreenGame _offscreen)
        {
            offscreen = _offscreen;
            GenericInput.GamePadStates = new GamePadState[4];
            player = new Player(offscreen.GraphicsDevice);
            TRC_Main.InitializeTRC_Helper(new Rectangle(0, 0, 1, 1), Language.English);
            TRC_Main.SetAssetsOnLoad(font);
        }

        /// <summary>
        /// Set on the frame a message closes.
        /// </summary>
        private bool changed;

        /// <summary>
        /// True while a message pauses the game.
        /// </summary>
        private bool Frame(float DeltaTime = 0.1f)
        {
            changed = false;
            return TRC_Main.UpdateTRCMain(DeltaTime, font, ref changed, player);
        }

        private Color[] Draw()
        {
            return offscreen.Render(sb => TRC_Main.DrawTRC_Main(font, offscreen.WhitePixel, sb));
        }

        /// <summary>
        /// A finger down and up at a point of the reference screen, a frame each.
        /// </summary>
        private void Tap(int x, int y)
        {
            player.touchinput.UpdateTouchInput(new MouseState(x, y, 0, ButtonState.Pressed, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released), 1024, 768);
            Frame();
            player.touchinput.UpdateTouchInput(new MouseState(x, y, 0, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released), 1024, 768);
            Frame();
        }

        /// <summary>
        /// A connected pad holding these buttons.
        /// </summary>
        private static GamePadState Pad(params Buttons[] buttons)
        {
            return new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, buttons);
        }

        private static bool Lit(Color[] pixels, int x, int y)
        {
            return pixels[y * 1024 + x].R > 128;
        }

        /// <summary>
        /// Above the buttons the message is its heading and body, upper-cased and centred, over
        /// the black fade.
        /// </summary>
        private void AssertShows(Color[] shown, string heading, string body)
        {
            Color[] expected = offscreen.Render(sb =>
            {
                foreach (var (text, scale, width, y) in new[] { (heading, 5f, 600f, 100f), (body, 2.5f, 400f, 230f) })
                {
                    var paragraph = new ParagraphTeletext(false);
                    paragraph.SetUpParagraph(font, text.ToUpper(), width, scale, 1f);
                    paragraph.AutoCompleteParagraph();
                    paragraph.DrawParagraphTeletext(font, sb, new Vector2(512, y), true);
                }
            });
            Assert.True(Lit(expected, 512, 0) == false && expected.Take(560 * 1024).Any(c => c.R > 128));
            Assert.Equal(expected.Take(560 * 1024), shown.Take(560 * 1024));
        }

        [Fact]
        public void AlertShowsItsTextAndItsOKButtonResumes()
        {
            TRC_Main.CreateAlert(AlertType.TextBlock_BodyHeading, "Saved", "Your game was saved.");
            Assert.True(Frame());
            Color[] shown = Draw();
            AssertShows(shown, "Saved", "Your game was saved.");
            // One OK button, 256 wide, centred at (512, 600).
            Assert.True(Lit(shown, 400, 600) && Lit(shown, 624, 600) && !Lit(shown, 200, 600));

            Tap(100, 600);
            Assert.False(changed);
            Assert.Equal(ExitResult.None, TRC_Main.GetExitResult());
            Tap(512, 600);
            Assert.True(changed);
            Assert.Equal(ExitResult.Resume, TRC_Main.GetExitResult());
            Assert.False(Frame());
            Assert.DoesNotContain(Draw(), c => c.R > 0);
        }

        [Fact]
        public void UpdateYourGameOffersUpdateNowAndCancel()
        {
            TRC_Main.CreateAlert(AlertType.UpdateYourGame, "New version", "Please update the game.");
            Frame();
            Color[] shown = Draw();
            AssertShows(shown, "New version", "Please update the game.");
            // Update Now on the left half, Cancel on the right.
            Assert.True(Lit(shown, 256, 600) && Lit(shown, 768, 600) && !Lit(shown, 512, 600));

            Tap(768, 600);
            Assert.Equal(ExitResult.Resume, TRC_Main.GetExitResult());

            TRC_Main.CreateAlert(AlertType.UpdateYourGame, "New version", "Please update the game.");
            Tap(256, 600);
            Assert.Equal(ExitResult.Quit, TRC_Main.GetExitResult());
        }

        [Fact]
        public void PadChoosesTheHighlightedButtonAndMovesItLeftAndRight()
        {
            var idle = Pad();
            // Cancel, the last button, starts highlighted; A chooses it once the 1.5 s delay is over.
            TRC_Main.CreateAlert(AlertType.UpdateYourGame, "New version", "Please update the game.");
            GenericInput.GamePadStates[0] = Pad(Buttons.A);
            for (int i = 0; i < 14; i++) Frame();
            Assert.Equal(ExitResult.None, TRC_Main.GetExitResult());
            for (int i = 0; i < 3; i++) Frame();
            Assert.Equal(ExitResult.Resume, TRC_Main.GetExitResult());

            // Left moves the highlight to Update Now, right back to Cancel, left again; then A.
            TRC_Main.CreateAlert(AlertType.UpdateYourGame, "New version", "Please update the game.");
            GenericInput.GamePadStates[0] = idle;
            for (int i = 0; i < 17; i++) Frame();
            foreach (Buttons button in new[] { Buttons.DPadLeft, Buttons.DPadRight, Buttons.DPadLeft, Buttons.A })
            {
                GenericInput.GamePadStates[0] = Pad(button);
                Frame(0.01f);
                GenericInput.GamePadStates[0] = idle;
                Frame(0.01f);
            }
            Assert.Equal(ExitResult.Quit, TRC_Main.GetExitResult());
        }

        [Fact]
        public void MissingPadShowsTheDisconnectWarningUntilItIsBack()
        {
            // No pad is plugged in here: the watch finds pad 1 (index 0) missing.
            TRC_Main.BusyCheck.SetControllerDisconnecteWarnings(new List<int> { 0 });
            Frame();
            Assert.True(Frame());
            Color[] shown = Draw();
            AssertShows(shown, "Controller Disconnected", "Controller 1 has been disconnected, reconnect controller to continue, or select quit game on any connected controller");
            Assert.True(Lit(shown, 512, 600));

            // The pad is back in this frame's pad states: the warning closes with Resume.
            GenericInput.GamePadStates[0] = Pad();
            Frame();
            Assert.True(changed);
            Assert.Equal(ExitResult.Resume, TRC_Main.GetExitResult());
            Assert.DoesNotContain(Draw(), c => c.R > 0);

            // Its Quit button ends the warning with Quit.
            TRC_Main.BusyCheck.DeactvateBusyControllerCheck();
            TRC_Main.BusyCheck.SetControllerDisconnecteWarnings(new List<int> { 0 });
            GenericInput.GamePadStates[0] = default(GamePadState);
            Frame();
            Tap(512, 600);
            Assert.Equal(ExitResult.Quit, TRC_Main.GetExitResult());
        }

        [Fact]
        public void ToastSlidesInAndLeavesAfterFourSeconds()
        {
            TRC_Main.notificationmanager.AddNewNotifications(new NotificationInfo("Anna", NotificationType.UserNotExists));
            Assert.True(TRC_Main.notificationmanager.GetIsActive());
            // A toast does not pause the game.
            Assert.False(Frame());
            for (int i = 0; i < 4; i++) Frame();
            Color[] shown = Draw();
            // Its text starts at x 20 in the top band.
            Assert.Contains(Enumerable.Range(0, 100 * 1024).Where(i => i % 1024 < 40), i => shown[i].R > 128);

            for (int i = 0; i < 36; i++) Frame();
            Assert.True(TRC_Main.notificationmanager.GetIsActive());
            for (int i = 0; i < 10; i++) Frame();
            Assert.False(TRC_Main.notificationmanager.GetIsActive());
            Assert.DoesNotContain(Draw(), c => c.R > 0);
        }

        [Fact]
        public void TheLanguageGivenAtStartIsKept()
        {
            TRC_Main.InitializeTRC_Helper(new Rectangle(0, 0, 1, 1), Language.Japanese);
            Assert.Equal(3.75f, GameFlags.GetTextScale(2.5f));
            TRC_Main.InitializeTRC_Helper(new Rectangle(0, 0, 1, 1), Language.English);
            Assert.Equal(2.5f, GameFlags.GetTextScale(2.5f));
        }
    }
}
