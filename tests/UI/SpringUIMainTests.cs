using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using BrasaVel;
using BrasaVel.Friends;
using GalvoVio;
using GalvoVio.Input;
using GalvoVio.Localization;
using GalvoVio.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SEngine.Player;
using Spring.Comms;
using Spring.DataBinding.Data;
using Spring.UI;
using BrasaVel.ServerQuery;
using BrasaVel.ServerQuery.Friend;
using Tests.Engine;
using Tests.Server;
using TRC_Helper;
using Xunit;

namespace Tests.UI
{
    /// <summary>
    /// The overlay as a game runs it on the 1024 by 768 reference screen, in landscape: set up
    /// with a font and the white pixel as its sheet, opened for a player who holds a server
    /// account, a friend code and two friends, then updated and drawn once a frame, offscreen,
    /// in the default theme. The main panel (0 to 358.4) offers Friends List and Add Friend; the
    /// sub panel (358.4 to 1024) starts on the first, and its pages start under its 80 high header.
    /// Each test of the friends pages but the last runs the stand-in server. SpringUI_Main, SocialManagerMain,
    /// SpringCommManager and TRC_Main keep their state in statics, which the drawing collection,
    /// run alone, keeps to these tests.
    /// </summary>
    [Collection("Offscreen drawing")]
    public class SpringUIMainTests : IDisposable
    {
        const string OwnCode = "K9P2";
        const float SubPanelX = 1024 * 0.35f;
        const float SubPanelCentreX = SubPanelX + (1024 - SubPanelX) * 0.5f;
        static readonly Vector2 AddFriendButton = new Vector2(179, 220);
        static readonly Vector2 DoneKey = new Vector2(691, 624);

        /// <summary>
        /// Where a key of the on-screen keyboard is: four rows centred on the sub panel, 56 apart
        /// from y 370, DEL ('<') after the last.
        /// </summary>
        static Vector2 KeyAt(char key)
        {
            string[] rows = new[] { "1234567890", "QWERTYUIOP", "ASDFGHJKL", "ZXCVBNM<" };
            int row = Array.FindIndex(rows, r => r.Contains(key));
            float left = SubPanelCentreX - (rows[row].Length - (row == 3 ? 0 : 1)) * 28;
            return new Vector2(left + rows[row].IndexOf(key) * 56 + (key == '<' ? 28 : 0), 370 + row * 56);
        }

        private OffscreenGame offscreen;
        private SpringFont font = new SpringFont();
        private Player player;
        private SocialManagerMain socialmanager;
        private TestServer server;

        public SpringUIMainTests(OffscreenGame _offscreen)
        {
            offscreen = _offscreen;
            GenericInput.GamePadStates = new GamePadState[4];
            player = new Player(offscreen.GraphicsDevice);
            TRC_Main.InitializeTRC_Helper(new Rectangle(0, 0, 1, 1), Language.English);
            TRC_Main.SetAssetsOnLoad(font);

            socialmanager = new SocialManagerMain(true, SocialType.PrisonPlanet_UID, false, "save", true);
            // The friends list and the player's code have come from the server.
            SocialManagerMain.WaitingToGetFriendsListOnLogin = false;
            SocialManagerMain.NeedsToGetFriendCode = false;
            UserData user = socialmanager.GetUser();
            user.AddSocialType(SocialType.PIX, "Ann", "pix-ann", "token-ann", true);
            user.AddSocialType(SocialType.FriendCode, "Ann", OwnCode, "");
            user.AddFriend(new List<SocialPair> { new SocialPair(SocialType.PIX, "pix-bob", "Bob") }, PartyType.Friends, false);
            user.AddFriend(new List<SocialPair> { new SocialPair(SocialType.PIX, "pix-cat", "Catherine") }, PartyType.Friends, false);
        }

        public void Dispose()
        {
            if (server != null)
            {
                server.Dispose();
            }
        }

        /// <summary>
        /// Another player on the server; returns their friend code.
        /// </summary>
        private static string NewPlayer(string inSubAccountID)
        {
            object login = null;
            Assert.True(SpringCommManager.Singleton.LoginWithSubAccount("token", SocialType.Facebook, delegate (object inResponse) { login = inResponse; }, "", inSubAccountID));
            TestServer.PumpUntil(() => login != null);
            string pixID = Assert.IsType<Sub_LoginResponse>(login).PIXID.Split(':')[0];
            return Assert.IsType<GetOwnFriendCodeResponse>(TestServer.Request<GetOwnFriendCodeResponse, GetOwnFriendCode>(new GetOwnFriendCode { i = pixID })).f;
        }

        private void Open(params SpringUI_Category[] categories)
        {
            SpringUI_Main.SetUpSpringUI(font, offscreen.WhitePixel, new List<SocialType>(), categories.Length > 0 ? categories.ToList() : new List<SpringUI_Category> { SpringUI_Category.FRIENDS, SpringUI_Category.ADD_FRIENDS }, new List<SocialType>(), SocialType.None, false, false);
            SpringUI_Main.Instance.InitPanels(socialmanager);
            Frame();
        }

        private void Frame()
        {
            bool exit, blockExit, back = false;
            SpringUI_Main.Instance.Update(player, 0.1f, socialmanager, out exit, ref back, out blockExit);
        }

        private void Mouse(Vector2 at, ButtonState button)
        {
            player.touchinput.UpdateTouchInput(new MouseState((int)at.X, (int)at.Y, 0, button, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released), 1024, 768);
            Frame();
        }

        /// <summary>
        /// A finger down and up, a frame each, then frames enough for any slide it starts.
        /// </summary>
        private void Tap(Vector2 at)
        {
            Mouse(at, ButtonState.Pressed);
            for (int i = 0; i < 6; i++)
            {
                Mouse(at, ButtonState.Released);
            }
        }

        private void Type(string keys)
        {
            foreach (char key in keys)
            {
                Tap(KeyAt(key));
            }
        }

        private Color[] Draw()
        {
            return offscreen.Render(sb => SpringUI_Main.Instance.Draw(Vector2.Zero, sb));
        }

        /// <summary>
        /// The region shows what draw gives on a plain background, to the pixel.
        /// </summary>
        private void AssertShows(Color[] shown, Rectangle region, Color background, Action<SpriteBatch> draw)
        {
            Color[] expected = offscreen.Render(sb =>
            {
                sb.Draw(offscreen.WhitePixel, new Rectangle(0, 0, 1024, 768), background);
                draw(sb);
            });
            int drawn = 0, wrong = 0;
            for (int y = region.Top; y < region.Bottom; y++)
            {
                for (int x = region.Left; x < region.Right; x++)
                {
                    drawn += expected[y * 1024 + x] != background ? 1 : 0;
                    wrong += expected[y * 1024 + x] != shown[y * 1024 + x] ? 1 : 0;
                }
            }
            Assert.True(drawn > 50, "nothing to see in the region");
            Assert.Equal(0, wrong);
        }

        private void AssertParagraph(Color[] shown, Rectangle region, Color background, string text, float width, Vector2 at, Color colour, float scale = 3f)
        {
            AssertShows(shown, region, background, sb =>
            {
                var paragraph = new ParagraphTeletext(false);
                paragraph.SetUpParagraph(font, text, width, scale, 1f);
                paragraph.AutoCompleteParagraph();
                paragraph.linemaker.SetAllColours(colour.ToVector3());
                paragraph.DrawParagraphTeletext(font, sb, at, true);
            });
        }

        /// <summary>
        /// The sub panel's header title, white on black.
        /// </summary>
        private void AssertHeader(Color[] shown, string title)
        {
            AssertShows(shown, new Rectangle(450, 5, 560, 70), Color.Black, sb => TextFunctions.DrawJustifiedText(title, 4f, new Vector2(SubPanelCentreX, 40), Color.White, 1f, font, sb));
        }

        /// <summary>
        /// Row 1 of the friends table (under its title row, 45 apart) holds this name, left in
        /// its light grey cell; every second row is a shade lighter.
        /// </summary>
        private void AssertFriendInRow(Color[] shown, int row, string name)
        {
            Color cell = new Color(Vector3.Lerp(new Vector3(0.85f), Vector3.One, row % 2 == 0 ? 0.1f : 0f));
            float y = 80 + 20 + 45 * row;
            AssertShows(shown, new Rectangle(383, (int)y - 18, 596, 36), cell, sb => TextFunctions.DrawTextWithDropShadow(name, 2.5f, new Vector2(SubPanelX + 32.5f, y), Color.Black, 1f, font, sb, false, false));
        }

        private PartyList Friends()
        {
            bool found;
            return socialmanager.GetUser().Partylists.GetThisParty(PartyType.Friends, out found);
        }

        [Fact]
        public void FriendsPageListsBothFriendsByName()
        {
            server = TestServer.Start();
            Open();

            Color[] shown = Draw();
            AssertHeader(shown, "Friends");
            AssertFriendInRow(shown, 1, "Bob");
            AssertFriendInRow(shown, 2, "Catherine");
        }

        [Fact]
        public void CheckedFriendIsRemovedThroughUserDataAndTheRemovedPopupShows()
        {
            server = TestServer.Start();
            Open();

            // Catherine's check box, at the table's right end; the bar with Cancel and Remove
            // slides up from the bottom.
            Tap(new Vector2(1004, 190));
            Tap(new Vector2(858, 718));

            Assert.Equal(new[] { "pix-bob" }, Friends().partypeople.Select(person => person.SelvanexUID));
            bool found;
            socialmanager.GetUser().connectedPlayers.GetConnectedPlayerByID(SocialType.PIX, "pix-cat", out found);
            Assert.False(found);
            // The popup, over everything, centred at (512, 384).
            Color[] shown = Draw();
            AssertParagraph(shown, new Rectangle(262, 200, 500, 120), Color.Black, "1  removed successfully", 300, new Vector2(512, 240), Color.White);

            // Until its Ok button closes it, the popup takes the taps.
            Tap(new Vector2(1004, 145));
            Tap(new Vector2(512, 500));
            shown = Draw();
            AssertFriendInRow(shown, 1, "Bob");
            Assert.Equal(Color.White, shown[190 * 1024 + 700]);
        }

        [Fact]
        public void CodeTypedOnTheKeyboardGoesToAddUserFromFriendCode()
        {
            server = TestServer.Start();
            string code = NewPlayer("FAC|dan");
            // An earlier code's answer, still listed, is not this one's.
            ServerRequestPublicStatue.serversresults.Add(new ServerResultsEntry(CurrentServerRequestType.GettingFriendByFriendCode, ServerCommunicationErrorType.NotFound));
            Open();
            Tap(AddFriendButton);
            AssertHeader(Draw(), "Add Friend");

            // The code's first key, then DEL takes it back.
            Type(code.Substring(0, 1) + "<" + code);
            Tap(DoneKey);
            AssertParagraph(Draw(), new Rectangle(262, 250, 500, 60), Color.Black, "Looking for " + code + "...", 460, new Vector2(512, 274), Color.White);

            // The server's answer, once the game pumps it, holds the other player under that code.
            TestServer.PumpUntil(() => ServerFriends.FriendCodeError == ServerCommunicationErrorType.SUCCESS);
            bool found;
            Assert.Equal(code, Assert.Single(ServerFriends.socialsForFriendCodes).GetThisSocialPair(SocialType.FriendCode, out found).UID);
        }

        [Fact]
        public void OwnCodeShowsTheAlreadyYourCodeMessage()
        {
            server = TestServer.Start();
            Open();
            Tap(AddFriendButton);
            int answered = server.Server.RequestsAnswered;

            Type(OwnCode);
            Tap(DoneKey);

            AssertParagraph(Draw(), new Rectangle(262, 250, 500, 60), Color.Black, "That is your own friend code!", 460, new Vector2(512, 274), Color.White);
            Thread.Sleep(300);
            Assert.Equal(answered, server.Server.RequestsAnswered);
        }

        [Fact]
        public void TappedKeyLightsThenShowsItsLabelAgain()
        {
            server = TestServer.Start();
            // Prison Planet's colours: a pale yellow label on dark blue, lit in the same pale yellow.
            SpringUI_Main.SetUpSpringUI(font, offscreen.WhitePixel, new List<SocialType>(), new List<SpringUI_Category> { SpringUI_Category.ADD_FRIENDS }, new List<SocialType>(), SocialType.PrisonPlanet_UID, false, false);
            SpringUI_Main.Instance.InitPanels(socialmanager);
            Color yellow = new Color(255, 252, 132), key = new Color(10, 38, 70);
            Vector2 five = KeyAt('5');
            Rectangle inside = new Rectangle((int)five.X - 20, (int)five.Y - 20, 40, 40);

            Mouse(five, ButtonState.Pressed);
            Mouse(five, ButtonState.Released);
            AssertShows(Draw(), inside, Color.Black, sb => sb.Draw(offscreen.WhitePixel, inside, yellow));

            Mouse(five, ButtonState.Released);
            Mouse(five, ButtonState.Released);
            AssertShows(Draw(), inside, key, sb => TextFunctions.DrawJustifiedText("5", 3f, five, yellow, 1f, font, sb));
        }

        [Fact]
        public void LinkedGameIconOpensItsPage_WhoseButtonAsksForItsStore()
        {
            SpringUI_Main.SetUpSpringUI(font, offscreen.WhitePixel, new List<SocialType> { SocialType.AD_TO_GAME_ADSWHIRL_DESERTISLAND }, new List<SpringUI_Category> { SpringUI_Category.FRIENDS }, new List<SocialType>(), SocialType.None, false, false);
            SpringUI_Main.Instance.InitPanels(socialmanager);

            // The icon, in the Linked Games row under the Friends List button.
            Tap(new Vector2(179, 283));
            Color[] shown = Draw();
            AssertHeader(shown, "Linked Game");
            AssertParagraph(shown, new Rectangle(420, 290, 540, 100), Color.White, "Download Desert Island Fishing and sign in there to link it to this game.", 500, new Vector2(SubPanelCentreX, 310), Color.Black, 2.5f);

            // Visit Store, at the foot of the page.
            TextWriter console = Console.Out;
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            try
            {
                Tap(new Vector2(SubPanelCentreX, 650));
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("AppStoreLinker:: DESERT_ISLAND_FACEBOOK_PAGE", log.ToString());
        }

        [Fact]
        public void OpensOnTheForcedPageOnce()
        {
            server = TestServer.Start();
            SpringUI_Main.Instance.ForceToThisOnNextOpen(SubPanelState.FRIENDS_LIST);
            Open(SpringUI_Category.ADD_FRIENDS, SpringUI_Category.FRIENDS);
            AssertHeader(Draw(), "Friends");

            Open(SpringUI_Category.ADD_FRIENDS, SpringUI_Category.FRIENDS);
            AssertHeader(Draw(), "Add Friend");
        }

        [Fact]
        public void WithoutServerTheSignInMessageShows_AndTheFriendsOnceItConnects()
        {
            // A port nothing listens on.
            TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            Environment.SetEnvironmentVariable("SPRING_COMMS_PORT", ((IPEndPoint)closed.LocalEndpoint).Port.ToString());
            closed.Stop();
            TestServer.WaitUntil(() => !SpringCommManager.Singleton.ConnectedToServer);
            Open();

            // The message, black on the white panel, 100 above the middle of the page area.
            Color[] shown = Draw();
            AssertHeader(shown, "Waiting");
            AssertParagraph(shown, new Rectangle(560, 300, 262, 160), Color.White, "Waiting for the server...", 210, new Vector2(SubPanelCentreX, 324), Color.Black);

            server = TestServer.Start();
            Frame();
            AssertFriendInRow(Draw(), 1, "Bob");
        }
    }
}
