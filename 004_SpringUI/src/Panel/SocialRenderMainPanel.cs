/*
 * Runs the overlay's menu panel, which slides in from the left. The constructor builds one button
 * per available category and records the sub panel state each one opens. SetPositionsOnRotate
 * stacks the buttons, then rebuilds the linked-game and sign-in icon rows beneath them; until it
 * runs, both icon lists are empty. Each frame, the update advances the slide and copies its value
 * to OnScreen for the sub panel to follow, then handles exit before any button or icon input.
 * Drawing applies the same slide offset as the update, so hit tests match what is drawn.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GalvoVio;
using SEngine.Player;
using Spring.Comms;
using Spring.UI.ButtonNew;
using Spring.UI.Factory;
using Spring.UI.Generic;
using Spring.UI.Panel;
using Spring.UI.SocialLoginStatus;
using Spring.UI.Themes;
using Spring.UI.Utils;

namespace Spring.UI
{
	/// <summary>
	/// The menu: a button for each category the game made available, which opens its page on
	/// the sub panel; the icons of the linked games, which open their page; and the icons of the
	/// game's sign-ins, which sign in. Its header's back button, or the back key, exits the
	/// overlay, after the panels slide out when PanelsWillLerpOffOnExit.
	/// </summary>
	internal class SocialRenderMainPanel : PanelBase
	{
		/// <summary>
		/// Used both as the drawn bar's height and as the gap between a header and its icon row in
		/// PlaceIcons.
		/// </summary>
		const float CategoryHeaderHeight = 40f;
		/// <summary>
		/// With a 16 cell, an icon draws 48 square and icons sit (16 + 6) * 3 = 66 apart.
		/// </summary>
		const float IconScale = 3f;

		/// <summary>
		/// 1 while the panels are on screen, 0 when slid out to the sides. The sub panel follows it.
		/// </summary>
		internal static float OnScreen;

		/// <summary>
		/// A value of 1 means on screen and 0 means slid out; it drives SlideOffset and OnScreen.
		/// </summary>
		private LerpHandler_Float SlideLerp;
		/// <summary>
		/// Once set, the update only advances the slide and ignores all input until the value
		/// reaches 0.
		/// </summary>
		private bool Exiting;
		private List<newButtonBase> CategoryButtons = new List<newButtonBase>();
		/// <summary>
		/// Runs parallel to CategoryButtons: entry i is the state that button i opens.
		/// </summary>
		private List<SubPanelState> CategoryStates = new List<SubPanelState>();
		private List<SocialIcon> LinkedGameIcons = new List<SocialIcon>();
		private List<SocialIcon> LoginIcons = new List<SocialIcon>();
		private GameObject CategoryHeader;
		private float LinkedGamesHeaderY;
		private float LoginsHeaderY;

		public SocialRenderMainPanel(bool LerpOn) : base(true)
		{
			SlideLerp = new LerpHandler_Float();
			// Setting both value and target to 1 makes the panel start on screen when LerpOn is
			// false.
			SlideLerp.Value = SlideLerp.TargetValue = 1f;
			if (LerpOn)
			{
				// With LerpOn, the panel starts at 0 (off screen) and slides to 1.
				SlideLerp.SetLerp(true, 0f, 1f, 3f);
			}
			// Published at once so the sub panel's first frame uses the same position.
			OnScreen = SlideLerp.Value;
			SetHeaderText("Social");
			SetHeaderBackButtonActive(true);

			for (int i = 0; i < SpringUI_Info.AvailableButtonsList.Count; i++)
			{
				SpringUI_Category category = SpringUI_Info.AvailableButtonsList[i];
				// This label is kept for any category other than FRIENDS and CLAN.
				string text = "Add Friend";
				if (category == SpringUI_Category.FRIENDS)
				{
					text = EnumToStrings.PartyTypeToString(PartyType.Friends);
				}
				else if (category == SpringUI_Category.CLAN)
				{
					text = EnumToStrings.PartyTypeToString(SpringUI_Main.partytype);
				}
				CategoryButtons.Add(ButtonFactory.CreateNewButton(text, DefaultButtonLength.MEDIUM, -1f));
				CategoryStates.Add(GetSubPanelState(category));
			}
			CategoryHeader = new GameObject();
			CategoryHeader.DrawRect = AssetContainer.WhitePixelRect;
			CategoryHeader.SetDrawOriginToCentre();
		}

		/// <summary>
		/// Every category other than FRIENDS and ADD_FRIENDS maps to CLAN.
		/// </summary>
		internal static SubPanelState GetSubPanelState(SpringUI_Category category)
		{
			switch (category)
			{
				case SpringUI_Category.FRIENDS:
					return SubPanelState.FRIENDS_LIST;
				case SpringUI_Category.ADD_FRIENDS:
					return SubPanelState.ADD_FRIENDS_LIST;
				default:
					return SubPanelState.CLAN;
			}
		}

		private Vector2 SlideOffset()
		{
			// At value 0 the panel moves left by its start X plus its width, which puts its right
			// edge at x = 0; with start 20 and width 400, a value of 0.5 gives -210.
			return new Vector2(-(1f - SlideLerp.Value) * (GetPanelStartX() + GetPanelSize().X), 0f);
		}

		private static bool IconTapped(SocialIcon icon, Vector2 Offset, Vector2 Tap)
		{
			// A negative X rejects the (-1000, -1000) tap that PopupQueueManager writes while a
			// popup is showing.
			return Tap.X >= 0f && MathStuff.CheckPointCollision(true, icon.vLocation + Offset, icon.scale, SocialIcon.IconCellSize, SocialIcon.IconCellSize, Tap);
		}

		public void UpdateSocialRenderMainPanel(Player player, BrasaVel.SocialManagerMain socialmanager, float DeltaTime, Vector2 Offset, out bool exit, ref bool backButtonPressed)
		{
			exit = false;
			SlideLerp.UpdateLerpHandler(DeltaTime);
			OnScreen = SlideLerp.Value;
			if (Exiting)
			{
				// Exit is reported only on the frame the slide lands exactly on 0.
				exit = SlideLerp.Value == 0f;
				return;
			}
			Offset += SlideOffset();
			if (UpdatePanelBase(player, Offset, DeltaTime) || backButtonPressed)
			{
				// The flag is cleared so no other handler acts on the same press.
				backButtonPressed = false;
				if (SpringUI_Info.PanelsWillLerpOffOnExit)
				{
					Exiting = true;
					SlideLerp.SetLerp(true, 1f, 0f, 3f, true);
				}
				else
				{
					exit = true;
				}
				// Returns so no button or icon reacts on the frame that starts the exit.
				return;
			}

			for (int i = 0; i < CategoryButtons.Count; i++)
			{
				CategoryButtons[i].Update(DeltaTime);
				if (CategoryButtons[i].CheckTouch(player, Offset, true, true))
				{
					SpringUI_Main.Instance.ChangeState(CategoryStates[i]);
				}
			}
			// Only the first touch's release tap is tested against the icons.
			Vector2 Tap = player.touchinput.ReleaseTapArray[0];
			for (int i = 0; i < LinkedGameIcons.Count; i++)
			{
				if (IconTapped(LinkedGameIcons[i], Offset, Tap))
				{
					// This is set before ChangeState because the sub panel reads LinkedGameType
					// when it builds the LINKED_GAME page.
					SocialRenderSubPanel.LinkedGameType = LinkedGameIcons[i].GetSocialType();
					SpringUI_Main.Instance.ChangeState(SubPanelState.LINKED_GAME, true);
				}
			}
			for (int i = 0; i < LoginIcons.Count; i++)
			{
				if (IconTapped(LoginIcons[i], Offset, Tap))
				{
					socialmanager.SignInTo(LoginIcons[i].GetSocialType());
				}
			}
		}

		public void DrawSocialRenderMainPanel(SpriteBatch spritebatch, SpringFont springfont, Vector2 Offset)
		{
			Offset += SlideOffset();
			DrawPanelBase(spritebatch, springfont, Offset);
			for (int i = 0; i < CategoryButtons.Count; i++)
			{
				CategoryButtons[i].DrawButtonBase(Offset, springfont, spritebatch);
			}
			DrawIcons(LinkedGameIcons, "Linked Games", LinkedGamesHeaderY, Offset, springfont, spritebatch);
			DrawIcons(LoginIcons, "Sign In", LoginsHeaderY, Offset, springfont, spritebatch);
		}

		/// <summary>
		/// A row of icons under a header bar of ColourData.SocialLoginCategoryHeaderColour.
		/// </summary>
		private void DrawIcons(List<SocialIcon> icons, string header, float HeaderY, Vector2 Offset, SpringFont springfont, SpriteBatch spritebatch)
		{
			// An empty row draws neither header nor icons, which matches PlaceIcons giving it no
			// height.
			if (icons.Count == 0)
			{
				return;
			}
			// The header is centred on the panel, and its label is drawn at the header's centre.
			CategoryHeader.vLocation = new Vector2(GetPanelCenterX(), HeaderY);
			CategoryHeader.SetAllColours(ColourData.SocialLoginCategoryHeaderColour);
			CategoryHeader.Draw(spritebatch, AssetContainer.SocialSprite, Offset, new Vector2(GetPanelSize().X, CategoryHeaderHeight));
			TextFunctions.DrawJustifiedText(header, 2.5f, CategoryHeader.vLocation + Offset, new Color(ColourData.PanelHeaderTextColour), 1f, springfont, spritebatch, false, CurrentTheme.RenderTextInCaps);
			for (int i = 0; i < icons.Count; i++)
			{
				icons[i].DrawSocialIcon(Offset, spritebatch);
			}
		}

		/// <summary>
		/// Lays out the buttons from the top of the panel, then the linked games and the sign-ins,
		/// each a row of icons under its header.
		/// </summary>
		public void SetPositionsOnRotate()
		{
			// Panel positions are set first so the start Y and centre X read below use the new
			// orientation.
			SetPanelPositions();
			// Buttons start 60 below the panel top and sit 80 apart, so three buttons go at +60,
			// +140 and +220, and the linked-games header at +300.
			float y = GetPanelStartY() + 60f;
			for (int i = 0; i < CategoryButtons.Count; i++)
			{
				CategoryButtons[i].SetPositionsOnRotate();
				CategoryButtons[i].SetLocation(new Vector2(GetPanelCenterX(), y));
				y += 80f;
			}
			LinkedGamesHeaderY = y;
			// PlaceIcons returns the Y under the linked-game row, which becomes the sign-in
			// header's Y.
			y = PlaceIcons(LinkedGameIcons, SpringUI_Main.LinkedGameAccountSocials, y);
			LoginsHeaderY = y;
			PlaceIcons(LoginIcons, SpringUI_Main.LinkedSocialLogins, y);
		}

		private float PlaceIcons(List<SocialIcon> icons, List<SocialType> types, float HeaderY)
		{
			// The icons are recreated on every layout, so the old ones are dropped.
			icons.Clear();
			if (types.Count == 0)
			{
				// No types means no height is used, so the next header takes this same Y.
				return HeaderY;
			}
			float spacing = (SocialIcon.IconCellSize + 6f) * IconScale;
			// For a header at Y 300: 300 + 20 + 33 + 10 puts the icon centres at 363.
			float y = HeaderY + CategoryHeaderHeight * 0.5f + spacing * 0.5f + 10f;
			for (int i = 0; i < types.Count; i++)
			{
				SocialIcon icon = new SocialIcon(types[i], SocialRenderSubPanel.SocialManager);
				icon.scale = IconScale;
				// The icons are centred on the panel: with three, they sit at -66, 0 and +66 from
				// the centre.
				icon.vLocation = new Vector2(GetPanelCenterX() + (i - (types.Count - 1) * 0.5f) * spacing, y);
				icons.Add(icon);
			}
			// Continuing the example, 363 + 33 + 30 gives 426 as the next header's Y.
			return y + spacing * 0.5f + 30f;
		}
	}
}
