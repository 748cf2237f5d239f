/*
 * Runs a two-panel social UI: a singleton holds static layout, account and padding settings,
 * builds a main panel and a sub panel, and routes each frame's update and draw calls to them and
 * to a popup queue. SetUpSpringUI must run first, because it replaces the singleton and fills the
 * static lists, theme and padding arrays. InitPanels then creates the panels and applies any state
 * queued by ForceToThisOnNextOpen. In portrait a lerped value slides both panels sideways by a
 * fraction of the reference screen width and only one panel updates per frame; in landscape both
 * panels update. ButtonProperties only holds a button's colours, rectangle, x position and text.
 */
using System;
using System.Collections.Generic;
using GalvoVio;
using BrasaVel;
using Microsoft.Xna.Framework.Graphics;
using Spring.UI.Interfaces;
using Microsoft.Xna.Framework;
using SEngine.Player;
using TRC_Helper.Notifications;
using Android.App;
using Android.Views;
using Spring.UI.Localization;
using Spring.UI.Popup;
using Spring.UI.Themes;
using TRC_Helper;
using Spring.Comms;

namespace Spring.UI
{
    public class SpringUI_Main
    {
        /// <summary>
        /// Default landscape split, recomputed with padding in SetPositionsOnRotate: for a
        /// reference width of 1000 the main panel gets 350 and the sub panel 650.
        /// </summary>
        internal static float MainPanelWidth = Sengine.ReferenceScreenRes.X * 0.35f;
        internal static float SubPanelWidth = Sengine.ReferenceScreenRes.X - MainPanelWidth;

        /// <summary>
        /// Indexed by casting a Padding value to int, in the order top, bottom, left, right set by
        /// SetUpSpringUI; null until that method runs, so SetPadding and SetPositionsOnRotate
        /// depend on it.
        /// </summary>
        internal static float[] Paddings;
        internal static float[] OriginalPaddings;
        /// <summary>
        /// Static, yet each constructor call replaces these lists, so making a new instance drops
        /// all earlier entries.
        /// </summary>
        internal static List<SocialType> LinkedGameAccountSocials;
        internal static List<SocialType> LinkedSocialLogins;
        internal static PartyType partytype;


        SocialRenderMainPanel MainPanelManager;
        SocialRenderSubPanel SubPanelManager;

        static SpringUI_Main Singleton;
        /// <summary>
        /// Created lazily, but SetUpSpringUI overwrites the field, so an Instance reference taken
        /// before setup points at an older object with its own lerper and panels.
        /// </summary>
        public static SpringUI_Main Instance
        {
            get
            {
                if (Singleton == null)
                {
                    Singleton = new SpringUI_Main();
                }
                return SpringUI_Main.Singleton;
            }
        }

        LerpHandler_Float lerper;
        private SpringUI_Main()
        {
            lerper = new LerpHandler_Float();

            LinkedGameAccountSocials = new List<SocialType>();
            LinkedSocialLogins = new List<SocialType>();
        }

        /// <summary>
        /// The new singleton's constructor empties the static lists before the loops below fill
        /// them, so calling this twice does not duplicate entries.
        /// </summary>
        public static void SetUpSpringUI(SpringFont font, Texture2D spritesheet, List<SocialType> LinksToAldezoGames, List<SpringUI_Category> availablebuttons, List<SocialType> availablelogintypes, SocialType Theme, bool WillLerpOn = true, bool WillLerpOff = true, float topPad = 0, float bottomPad = 0, float leftPad = 0, float rightPad = 0, bool useAldezoCloudSave = true)
        {
            // Create a new Singleton
            Singleton = new SpringUI_Main();
            // Init Theme Manager, Creates default Textures and Rectangles for Themes
            ThemeManager.Init();

            // Setup Sprite Sheet
            AssetContainer.SocialSprite = spritesheet;
            // Init Font
            AssetContainer.Font = font;

            // PanelsWillLerpOn_OnStart is read later, when InitPanels builds the main panel, so it
            // must be set before that call.
            SpringUI_Info.PanelsWillLerpOffOnExit = WillLerpOff;
            SpringUI_Info.PanelsWillLerpOn_OnStart = WillLerpOn;

            SpringUI_Info.UseAldezoServerCloudSave = useAldezoCloudSave;

            // The party type comes from the same SocialType that picks the theme below.
            partytype = PartyTypes.SocialTypeToParty(Theme);

            // Link Games to this Utility
            for (int i = 0; i < LinksToAldezoGames.Count; i++)
            {
                LinkedGameAccountSocials.Add(LinksToAldezoGames[i]);
            }

            for (int i = 0; i < availablelogintypes.Count; i++)
            {
                LinkedSocialLogins.Add(availablelogintypes[i]);
            }

            // Available Panels (For Purchasing)
            SetAvailableModes(availablebuttons);

            // Only five SocialType values have a theme here; any other value gets no
            // theme-specific setup beyond ThemeManager.Init.
            switch (Theme)
            {
                case SocialType.DDLegendOfEvil:
                    LegendOfEvilTheme.SetLegendOfEvilTheme();
                    break;
                case SocialType.TDD3:
                    TDD1Theme.SetTDD1Theme();
                    break;
                case SocialType.TDDLK:
                    TDD2Theme.SetTDD2Theme();
                    break;
                case SocialType.TDD4:
                    PrisonPlanetTheme.SetPrisonPlanetTheme();
                    break;
                case SocialType.TinyDecksAndDungeons:
                    TinyDecksAndDungeonsTheme.SetTinyDecksAndDungeonTheme();
                    break;
            }
            
            // Android & iOS Padding
            Paddings = new float[] { topPad, bottomPad, leftPad, rightPad };
            // Two separate arrays with equal starting values, so writing one array never changes
            // the other.
            OriginalPaddings = new float[] { topPad, bottomPad, leftPad, rightPad };


            
        }

        /// <summary>
        /// Stores the caller's list itself, so later changes the caller makes to that list are seen
        /// through SpringUI_Info.
        /// </summary>
        public static void SetAvailableModes(List<SpringUI_Category> availablemodes)
        {
            SpringUI_Info.AvailableButtonsList = availablemodes;
        }

        public void SetupContent(Texture2D spritesheet)
        {
            AssetContainer.SocialSprite = spritesheet;
        }
        public void InitContents(SpringFont font)
        {
            AssetContainer.Font = font;
        }
        public void SetLanguage(GalvoVio.Localization.Language language)
        {
            TextDB.SetLanguage(language); 
        }



        public void InitKeyboard(Activity mainActivity, View mainView)
        {
        }

        /// <summary>
        /// No duplicate check, so the same type can be appended more than once.
        /// </summary>
        public void AddLinkedGameAccountTypes(params SocialType[] type)
        {
            for (int i = 0; i < type.Length; i++)
            {
                SpringUI_Main.LinkedGameAccountSocials.Add(type[i]);
            }
        }
        /// <summary>
        /// COUNT is the "nothing forced" marker that InitPanels checks before changing the sub
        /// panel state.
        /// </summary>
        internal static SubPanelState ForceToThis = SubPanelState.COUNT;
        internal static bool RefreshClan;

        /// <summary>
        /// Calling with the default clears a pending forced state; choosing CLAN also sets
        /// RefreshClan, which this method never clears.
        /// </summary>
        public void ForceToThisOnNextOpen(SubPanelState forceToThisState = SubPanelState.COUNT)
        {
            ForceToThis = forceToThisState;
            if (ForceToThis == SubPanelState.CLAN)
            {
                RefreshClan = true;
            }
        }
        public void InitPanels(SocialManagerMain socialmanager)
        {
            // A lerp value of 0 means no slide, so in portrait Update drives the main panel first
            // after init.
            lerper.Value = lerper.TargetValue = 0;

            // Initalise Panels

            MainPanelManager = new SocialRenderMainPanel(SpringUI_Info.PanelsWillLerpOn_OnStart);
            SubPanelManager = new SocialRenderSubPanel(socialmanager);

            // The forced state is applied once and then reset, so later InitPanels calls start
            // normally.
            if (ForceToThis != SubPanelState.COUNT)
            {
                SocialRenderSubPanel.ChangeSubPanelState(ForceToThis, true, true);
                ForceToThis = SubPanelState.COUNT;
            }

            // Clear Popups
            PopupQueueManager.Singleton.ClearPopupQueue();

            // Must follow panel creation, because it calls SetPositionsOnRotate on both panel
            // managers.
            SetPositionsOnRotate();
        }

        public void HideKeyboard()
        {
        }

        public void SetPadding(Padding pad, float val)
        {
            // Both arrays get the value, so the new padding becomes the baseline as well as the
            // current value.
            Paddings[(int)pad] = val;
            OriginalPaddings[(int)pad] = val;

        }

        public void AddCloudSaveInterface(CloudSaveInterface _interface)
        {
            throw new Exception("Not Used");
        }

        public delegate void Del_GetCloudSaveInformation(out string Description, out string SaveData);
        public delegate void Del_SendCloudSaveInformation(string cloudData);
        internal static Del_GetCloudSaveInformation GetCloudSaveInformation;
        internal static Del_SendCloudSaveInformation SendCloudSaveInformation;
        /// <summary>
        /// Callbacks are only stored here; the fields stay null until these setters are called.
        /// </summary>
        public static void SetCloudSaveInformation(Del_GetCloudSaveInformation GetCloudSaveInformation_callbackdelegate) { GetCloudSaveInformation = GetCloudSaveInformation_callbackdelegate; }
        public static void RetrieveCloudSaveInformation(Del_SendCloudSaveInformation SendCloudSaveInformation_callbackdelegate) { SendCloudSaveInformation = SendCloudSaveInformation_callbackdelegate; }

        internal Spring.UI.SubPanelState GetSubPanelState()
        {
            return SubPanelManager.GetState();
        }

        /// <summary>
        /// COUNT means go back to the main panel. In portrait that runs the lerp from -1 to 0, and
        /// any other state runs it from 0 to -1 and changes the sub panel. Landscape needs no slide
        /// because both panels are on screen.
        /// </summary>
        internal void ChangeState(Spring.UI.SubPanelState state, bool forceChange = false)
        {
            if (state == SubPanelState.COUNT)
            {
                if (!Orientation.IsLandscape)
                    lerper.SetLerp(true, -1, 0, 3, false);
            }
            else
            {
                if (!Orientation.IsLandscape)
                    lerper.SetLerp(true, 0, -1, 3, false);

                SocialRenderSubPanel.ChangeSubPanelState(state, forceChange, false);
            }
        }

        internal static Interfaces.CloudSaveInterface cloudSaveInterface;

        /// <summary>
        /// Popups update first, then the slide, then the panels, and last an active popup overrides
        /// the panels' results; only the main panel can set exit.
        /// </summary>
        public void Update(Player player, float deltaTime, SocialManagerMain socialmanager, out bool exit, ref bool backButtonPressed, out bool blockExit)
        {
            blockExit = false;
            exit = false;
            // Detect Popups First
            PopupQueueManager.Singleton.UpdatePopupQueueManager(player, socialmanager, deltaTime, ref backButtonPressed);

            lerper.UpdateLerpHandler(deltaTime);

            Vector2 MovePos = Vector2.Zero;
            if (!Orientation.IsLandscape)
            {
                // For example, a lerp value of -0.5 with a reference width of 1000 shifts both
                // panels by -500 on X.
                MovePos = new Vector2(lerper.Value * Sengine.ReferenceScreenRes.X, 0);
            }

            if (!Orientation.IsLandscape)
            {
                // Any nonzero value, including partway through a slide, updates only the sub
                // panel. So in portrait exit can become true only when the value is exactly 0.
                if (lerper.Value != 0)
                    SubPanelManager.UpdateSocialRenderSubPanel(player, socialmanager, deltaTime, MovePos, ref backButtonPressed);
                else
                    MainPanelManager.UpdateSocialRenderMainPanel(player, socialmanager, deltaTime, MovePos, out exit, ref backButtonPressed);
            }
            else
            {
                SubPanelManager.UpdateSocialRenderSubPanel(player, socialmanager, deltaTime, MovePos, ref backButtonPressed);
                MainPanelManager.UpdateSocialRenderMainPanel(player, socialmanager, deltaTime, MovePos, out exit, ref backButtonPressed);
            }

            // While a popup is shown, exit and the back press are cancelled and blockExit tells
            // the caller to ignore exit requests.
            if (PopupQueueManager.Singleton.PopupActive())
            {
                exit = false;
                backButtonPressed = false;
                blockExit = true;

            }

            // Only positive raw stick X or Y counts, not negative. When the UI is not exiting, no
            // notification is active and the platform is not Steam, this posts the
            // use-touch-screen notification.
            if (player.genericinput.AnyButtonPressedThisFrame || player.genericinput.LStick_Raw.X > 0 || player.genericinput.LStick_Raw.Y > 0)
            {
                if (!exit)
                {
                    if (!TRC_Main.notificationmanager.GetIsActive())
                    {
                        if (!GalvoVio.Flags.PlatformIsSteam)
                        {
                            TRC_Main.notificationmanager.AddNewNotifications(new NotificationInfo(TextDB.GetText(StringID.TRC_UseTouchScreen), NotificationType.Basic));
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Both panels are always drawn with the same slide offset, and popups are drawn last so
        /// they appear above the panels.
        /// </summary>
        public void Draw(Vector2 offset, SpriteBatch spritebatch)
        {
            Vector2 MovePos = Vector2.Zero;
            if (!Orientation.IsLandscape)
            {
                MovePos = new Vector2(lerper.Value * Sengine.ReferenceScreenRes.X, 0);
            }

            MainPanelManager.DrawSocialRenderMainPanel(spritebatch, AssetContainer.Font, offset + MovePos);
            SubPanelManager.DrawSocialRenderSubPanel(spritebatch, AssetContainer.Font, AssetContainer.SocialSprite, offset + MovePos);

            // Draw Popups
            PopupQueueManager.Singleton.DrawPopupQueueManager(AssetContainer.Font, spritebatch);
        }

        /// <summary>
        /// Landscape with width 1000, left pad 20 and right pad 30 gives main 350 - 20 = 330 and
        /// sub 650 - 30 = 620. Portrait gives both panels 1000 - 50 = 950, because each fills the
        /// screen in turn. The panels and popups then lay out again from these widths.
        /// </summary>
        public void SetPositionsOnRotate()
        {
            if (Orientation.IsLandscape)
            {
                MainPanelWidth = Sengine.ReferenceScreenRes.X * 0.35f;
                SubPanelWidth = Sengine.ReferenceScreenRes.X - MainPanelWidth;

                // Pad the outside
                MainPanelWidth -= Paddings[(int)Padding.LeftPadding];
                SubPanelWidth -= Paddings[(int)Padding.RightPadding];
            }
            else
            {
                MainPanelWidth = SubPanelWidth = Sengine.ReferenceScreenRes.X;

                float TotalPaddingWidth = Paddings[(int)Padding.LeftPadding] + Paddings[(int)Padding.RightPadding];

                MainPanelWidth -= TotalPaddingWidth;
                SubPanelWidth -= TotalPaddingWidth;
            }


            MainPanelManager.SetPositionsOnRotate();
            SubPanelManager.SetPositionsOnRotate();
            PopupQueueManager.Singleton.SetPositionsOnRotate();
        }

        
    }
    
    /// <summary>
    /// Fields are set exactly as passed, with no checks, and are internal, so only this assembly
    /// reads them.
    /// </summary>
    public class ButtonProperties
    {
        internal Vector3 buttonColour;
        internal Vector3 textColour;
        internal Rectangle drawRect;
        internal float xPos;
        internal string text;

        public ButtonProperties(Vector3 buttonColour, float xPos, string text, Vector3 textColour, Rectangle drawRect)
        {
            this.buttonColour = buttonColour;
            this.xPos = xPos;
            this.text = text;
            this.textColour = textColour;
            this.drawRect = drawRect;
        }
    }
}
