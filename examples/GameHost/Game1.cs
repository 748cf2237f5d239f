using System;
using System.Collections.Generic;
using System.IO;
using AnalyticsWrapper;
using Android.App;
using BrasaVel;
using GalvoVio;
using GalvoVio.Localization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SEngine.Player;
using Spring.Comms;
using Spring.UI;
using SpringAdvert;
using SpringIAP;
using SpringIAP.IAPData;
using TRC_Helper;

namespace GameHost
{
    /// <summary>
    /// The part a game plays for these libraries, and no more. At start: the Android calls of the
    /// game's activity (on the stand-in device), the social manager with its save loaded and the
    /// player's name and game account made sure of, the server client, TRC_Main and the social overlay.
    /// Each frame: the player's input, the manager, TRC_Main and the overlay, which a key or a
    /// tap opens and its own back button or Escape closes; Escape with the overlay closed quits.
    /// The manager's state is saved beside the program whenever it asks, and on exit.
    /// </summary>
    public class Game1 : Game
    {
        public const SocialType GameSocial = SocialType.PrisonPlanet_UID;
        public static string SaveFile = Path.Combine(AppContext.BaseDirectory, "GameHost.save");

        GraphicsDeviceManager graphics;
        SpriteBatch spritebatch;
        SpringFont font;
        Texture2D sheet;
        Player player;
        KeyboardState lastkeys;
        bool overlayopen;
        SocialManagerMain socialmanager;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this) { PreferredBackBufferWidth = (int)Sengine.ReferenceScreenRes.X, PreferredBackBufferHeight = (int)Sengine.ReferenceScreenRes.Y };
            IsMouseVisible = true;
        }

        protected override void Initialize()
        {
            // What the game's activity does in OnCreate, before the manager is made.
            Activity activity = new Activity();
            SocialManagerMain.OnCreate_Android(activity);
            AnalyticsWrapper.GameFlags.SetUpAnalyticsWrapper(ServiceType.AppCenter, ServiceType.FireBase);
            AnalyticsInit.InitializeAnalyticsWrapper(activity, activity, true);
            AdvertManager.Initialize(activity, "", "", ""); // the game's AdMob ids
            SpringIAPManager.Instance.Init(activity, new List<IAPIndentifier>()); // the products it sells

            socialmanager = new SocialManagerMain(true, GameSocial, false, SaveFile, true);
            if (File.Exists(SaveFile))
            {
                using (FileStream stream = File.OpenRead(SaveFile))
                {
                    socialmanager.LoadSocialManager(new Reader(stream), false);
                }
            }
            // A game's name entry, for a player whose save has none: here the machine's user name.
            if (string.IsNullOrEmpty(socialmanager.GetUser().GetMyDisplayNameAsString()))
            {
                socialmanager.GetUser().SetNewDisplayName(Environment.UserName, true);
            }
            if (VallidateSocialUser.VallidateAccountsForSpringUser(socialmanager.GetUser(), GameSocial))
            {
                Save();
            }

            // The server client: its first use connects to SPRING_COMMS_HOST and SPRING_COMMS_PORT.
            SpringCommManager comms = SpringCommManager.Singleton;
            Logger.Log("GameHost", "game server " + SpringCommManager.GetServerHost() + ":" + SpringCommManager.GetServerPort());
            base.Initialize();
        }

        protected override void LoadContent()
        {
            spritebatch = new SpriteBatch(GraphicsDevice);
            font = new SpringFont();
            // The game has no art: a blank sheet, its white pixel at (0,0).
            sheet = new Texture2D(GraphicsDevice, 1, 1);
            sheet.SetData(new[] { Color.White });
            player = new Player(GraphicsDevice);

            TRC_Main.InitializeTRC_Helper(new Rectangle(0, 0, 1, 1), Language.English);
            TRC_Main.SetAssetsOnLoad(font);
            // The studio's other games (Desert Island Fishing, Tiny Dice Dungeon), the sign-ins the
            // game offers, and the game's social type as the overlay's theme.
            SpringUI_Main.SetUpSpringUI(font, sheet, new List<SocialType> { SocialType.AD_TO_GAME_ADSWHIRL_DESERTISLAND, SocialType.PLAY_TCGFLPREPACK }, new List<SpringUI_Category> { SpringUI_Category.FRIENDS, SpringUI_Category.ADD_FRIENDS }, new List<SocialType> { SocialType.GooglePlayGames, SocialType.Facebook }, GameSocial);
        }

        protected override void Update(GameTime gameTime)
        {
            float dt = (float)gameTime.ElapsedGameTime.TotalSeconds;
            player.Update(dt);
            KeyboardState keys = Keyboard.GetState();
            bool keypressed = keys.GetPressedKeyCount() > 0 && lastkeys.GetPressedKeyCount() == 0;
            bool back = keys.IsKeyDown(Keys.Escape) && !lastkeys.IsKeyDown(Keys.Escape);
            lastkeys = keys;

            socialmanager.UpdateSocialManager();
            if (socialmanager.GetUser().GetThisUserWantsToSave())
            {
                Save();
            }

            bool changed = false;
            if (!TRC_Main.UpdateTRCMain(dt, font, ref changed, player))
            {
                if (overlayopen)
                {
                    bool exit, blockExit;
                    SpringUI_Main.Instance.Update(player, dt, socialmanager, out exit, ref back, out blockExit);
                    overlayopen = !exit;
                }
                else if (back)
                {
                    Exit();
                }
                else if (keypressed || player.touchinput.MultiTouchTapArray[0].X >= 0)
                {
                    SpringUI_Main.Instance.InitPanels(socialmanager);
                    overlayopen = true;
                }
            }
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.DarkSlateGray);
            // Everything is laid out on the reference screen, scaled to the window.
            spritebatch.Begin(transformMatrix: Matrix.CreateScale(GraphicsDevice.Viewport.Width / Sengine.ReferenceScreenRes.X, GraphicsDevice.Viewport.Height / Sengine.ReferenceScreenRes.Y, 1f));
            if (overlayopen)
            {
                SpringUI_Main.Instance.Draw(Vector2.Zero, spritebatch);
            }
            else
            {
                TextFunctions.DrawJustifiedText("Tap or press a key for the social overlay", 3f, Sengine.ReferenceScreenRes * 0.5f, Color.White, 1f, font, spritebatch);
            }
            TRC_Main.DrawTRC_Main(font, sheet, spritebatch);
            spritebatch.End();
            base.Draw(gameTime);
            socialmanager.UpdateAfterBaseDraw(GraphicsDevice);
        }

        protected override void OnExiting(object sender, ExitingEventArgs args)
        {
            Save();
            base.OnExiting(sender, args);
        }

        /// <summary>
        /// Not while an account conflict is being resolved, as the manager asks.
        /// </summary>
        void Save()
        {
            if (SocialManagerMain.BlockSaveGameDuringAccountConflict)
            {
                return;
            }
            using (FileStream stream = File.Create(SaveFile))
            {
                socialmanager.SaveSocialManager(new Writer(stream));
            }
            socialmanager.GetUser().SetThisUserWantsToSave(false);
            bool hasPix;
            Logger.Log("GameHost", "saved to " + SaveFile + ", the player's server id: " + socialmanager.GetUser().GetPixUID(out hasPix));
        }
    }
}
