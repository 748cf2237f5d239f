using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GalvoVio;
using SEngine.Player;
using Spring.Comms;
using Spring.UI.Localization;
using Spring.UI.Panel;
using Spring.UI.Panel.SubPanel.FriendCode;
using Spring.UI.Panel.SubPanel.Friends;
using Spring.UI.Panel.SubPanel.LinkedGameInfo;
using Spring.UI.Panel.SubPanel.MustSignInMessage;
using Spring.UI.Panel.SubPanel.PleaseWait;
using Spring.UI.Utils;

namespace Spring.UI
{
	/// <summary>
	/// The panel that shows the page of the state the main panel chose. The friends pages need
	/// the server and the player's server account: without them it shows the sign-in message,
	/// and while the friends list or the player's own friend code is still on its way, a wait.
	/// It builds the page again whenever what it shows no longer fits, and slides a new page in
	/// from below in landscape, from the right in portrait.
	/// </summary>
	internal class SocialRenderSubPanel : PanelBase
	{
		enum Page
		{
			None,
			FriendsList,
			AddFriend,
			LinkedGame,
			NoServer,
			NotSignedIn,
			PleaseWait
		}

		static SocialRenderSubPanel Current;
		internal static BrasaVel.SocialManagerMain SocialManager;
		/// <summary>
		/// The game the LINKED_GAME page shows.
		/// </summary>
		internal static SocialType LinkedGameType;

		private SubPanelState State = SubPanelState.COUNT;
		private Page page;
		private LerpHandler_Float PageLerp;
		private FriendsListManager friendslist;
		private AddFriendWithCodeManager addfriend;
		private LinkedGameManager linkedgame;
		private SignInMessageManager signinmessage;
		private PleaseWaitPage pleasewait;

		public SocialRenderSubPanel(BrasaVel.SocialManagerMain socialmanager) : base(false)
		{
			Current = this;
			SocialManager = socialmanager;
			PageLerp = new LerpHandler_Float();
			// Only landscape shows the sub panel beside the menu, on the first category's page.
			if (Orientation.IsLandscape && SpringUI_Info.AvailableButtonsList.Count > 0)
			{
				ChangeSubPanelState(SocialRenderMainPanel.GetSubPanelState(SpringUI_Info.AvailableButtonsList[0]), true, true);
			}
		}

		/// <summary>
		/// Opens the page of NewState, unless it is open already and Force is false. Instant
		/// shows it at once, without the slide.
		/// </summary>
		public static void ChangeSubPanelState(SubPanelState NewState, bool Force, bool Instant)
		{
			if (NewState == Current.State && !Force)
			{
				return;
			}
			Current.State = NewState;
			Current.BuildPage();
			Current.PageLerp.Value = Current.PageLerp.TargetValue = 1f;
			if (!Instant)
			{
				Current.PageLerp.SetLerp(true, 0f, 1f, 3f);
			}
		}

		public SubPanelState GetState()
		{
			return State;
		}

		private Page GetPage()
		{
			switch (State)
			{
				case SubPanelState.FRIENDS_LIST:
				case SubPanelState.ADD_FRIENDS_LIST:
					if (!SpringCommManager.Singleton.ConnectedToServer)
					{
						return Page.NoServer;
					}
					bool SignedIn;
					SocialManager.GetUser().GetThisSocialPair(SocialType.PIX, out SignedIn);
					if (!SignedIn)
					{
						return Page.NotSignedIn;
					}
					if (State == SubPanelState.FRIENDS_LIST)
					{
						return BrasaVel.SocialManagerMain.WaitingToGetFriendsListOnLogin ? Page.NotSignedIn : Page.FriendsList;
					}
					return BrasaVel.SocialManagerMain.WaitingToGetFriendsListOnLogin || BrasaVel.SocialManagerMain.NeedsToGetFriendCode ? Page.PleaseWait : Page.AddFriend;
				case SubPanelState.LINKED_GAME:
					return Page.LinkedGame;
				default:
					return Page.None;
			}
		}

		private void BuildPage()
		{
			friendslist = null;
			addfriend = null;
			linkedgame = null;
			signinmessage = null;
			pleasewait = null;
			page = GetPage();
			SetHeaderBackButtonActive(!(FlagSettings.RemoveSubPanelBackButtonIfLandScape && Orientation.IsLandscape));
			switch (State)
			{
				case SubPanelState.FRIENDS_LIST:
					SetHeaderText(TextDB.GetText(StringID.Friends));
					break;
				case SubPanelState.ADD_FRIENDS_LIST:
					SetHeaderText("Add Friend");
					break;
				case SubPanelState.CLAN:
					SetHeaderText(EnumToStrings.PartyTypeToString(SpringUI_Main.partytype));
					break;
				case SubPanelState.LINKED_GAME:
					SetHeaderText("Linked Game");
					break;
				default:
					SetHeaderText("");
					SetHeaderBackButtonActive(false);
					break;
			}
			switch (page)
			{
				case Page.FriendsList:
					friendslist = new FriendsListManager(SocialManager.GetUser(), this);
					break;
				case Page.AddFriend:
					addfriend = new AddFriendWithCodeManager(this, SocialManager);
					addfriend.SetPositionsOnRotate(this);
					break;
				case Page.LinkedGame:
					linkedgame = new LinkedGameManager(LinkedGameType, SocialManager, GetPanelCenterX());
					break;
				case Page.NoServer:
				case Page.NotSignedIn:
					signinmessage = new SignInMessageManager(State, page == Page.NoServer, this, State == SubPanelState.FRIENDS_LIST && BrasaVel.SocialManagerMain.WaitingToGetFriendsListOnLogin);
					break;
				case Page.PleaseWait:
					pleasewait = new PleaseWaitPage();
					break;
			}
		}

		/// <summary>
		/// Where a page draws while it slides in: a screen away at the start of the slide. The
		/// add-friend and linked-game pages add that screen themselves.
		/// </summary>
		private Vector2 PageOffset(Vector2 Offset, bool PageAddsScreen)
		{
			Vector2 screen = Orientation.IsLandscape ? new Vector2(0f, Sengine.ReferenceScreenRes.Y) : new Vector2(Sengine.ReferenceScreenRes.X, 0f);
			return Offset + screen * ((1f - PageLerp.Value) - (PageAddsScreen ? 1f : 0f));
		}

		private Vector2 SlideOffset()
		{
			return new Vector2((1f - SocialRenderMainPanel.OnScreen) * Sengine.ReferenceScreenRes.X, 0f);
		}

		/// <summary>
		/// Leaves the page: the sub panel stays empty, and in portrait the main panel slides back.
		/// </summary>
		private void ClosePage()
		{
			State = SubPanelState.COUNT;
			BuildPage();
			SpringUI_Main.Instance.ChangeState(SubPanelState.COUNT);
		}

		public void UpdateSocialRenderSubPanel(Player player, BrasaVel.SocialManagerMain socialmanager, float DeltaTime, Vector2 Offset, ref bool backButtonPressed)
		{
			Offset += SlideOffset();
			PageLerp.UpdateLerpHandler(DeltaTime);
			if (GetPage() != page)
			{
				BuildPage();
			}
			bool ClosePanel = UpdatePanelBase(player, Offset, DeltaTime);
			if (backButtonPressed && !Orientation.IsLandscape)
			{
				backButtonPressed = false;
				ClosePanel = true;
			}
			switch (page)
			{
				case Page.FriendsList:
					friendslist.UpdateFriendsListManager(player, socialmanager, this, DeltaTime, PageOffset(Offset, false), ref ClosePanel);
					break;
				case Page.AddFriend:
					addfriend.UpdateAddFriendWithCodeManager(DeltaTime, PageOffset(Offset, true), player, socialmanager);
					break;
				case Page.LinkedGame:
					linkedgame.UpdateLinkedGameManager(player, DeltaTime, PageOffset(Offset, true), ref ClosePanel);
					break;
				case Page.NoServer:
				case Page.NotSignedIn:
					bool GoToSignIn;
					SignInMessageManager message = signinmessage;
					message.UpdateSignInMessageManager(player, DeltaTime, PageOffset(Offset, false), ref ClosePanel, out GoToSignIn);
					// Once the message has slid away for the sign-in, the main panel's sign-ins
					// are where to go.
					if (message.LerpComplete())
					{
						ClosePanel = true;
					}
					break;
				case Page.PleaseWait:
					pleasewait.UpdatePleaseWaitPage(DeltaTime);
					break;
			}
			if (ClosePanel)
			{
				ClosePage();
			}
		}

		public void DrawSocialRenderSubPanel(SpriteBatch spritebatch, SpringFont springfont, Texture2D spritesheet, Vector2 Offset)
		{
			Offset += SlideOffset();
			DrawPanelBase(spritebatch, springfont, Offset);
			switch (page)
			{
				case Page.FriendsList:
					friendslist.DrawFriendsListManager(PageOffset(Offset, false), springfont, spritebatch, this);
					break;
				case Page.AddFriend:
					addfriend.DrawAddFriendWithCodeManager(PageOffset(Offset, true), spritesheet, springfont, spritebatch);
					break;
				case Page.LinkedGame:
					linkedgame.DrawLinkedGameManager(PageOffset(Offset, true), springfont, spritebatch);
					break;
				case Page.NoServer:
				case Page.NotSignedIn:
					signinmessage.DrawSignInMessageManager(PageOffset(Offset, false), springfont, spritebatch);
					break;
				case Page.PleaseWait:
					pleasewait.DrawPleaseWaitPage(PageOffset(Offset, false), springfont, spritebatch);
					break;
			}
		}

		public void SetPositionsOnRotate()
		{
			SetPanelPositions();
			switch (page)
			{
				case Page.FriendsList:
					friendslist.SetPositionsOnRotate();
					break;
				case Page.AddFriend:
					addfriend.SetPositionsOnRotate(this);
					break;
				case Page.LinkedGame:
					linkedgame.SetPositionsOnRotate(GetPanelCenterX());
					break;
				case Page.NoServer:
				case Page.NotSignedIn:
					signinmessage.SetPositionsOnRotate(this);
					break;
				case Page.PleaseWait:
					pleasewait.SetPositionsOnRotate();
					break;
			}
		}
	}
}
