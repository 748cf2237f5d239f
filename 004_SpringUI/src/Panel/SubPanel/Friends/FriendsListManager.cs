/*
 * Runs the friends list sub-panel: a table of the user's friends with checkable rows, and a bottom
 * bar holding Cancel and Remove Friends. Each update polls the bottom bar first and then the
 * table, whose selection state switches the bar on or off. A Cancel tap sets ClosePanel. A Remove
 * tap removes every checked friend, queues a result popup and lays the table out again. Table
 * update and draw use the same offset, shifted by the panel start plus its left/right border.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GalvoVio;
using SEngine.Player;
using Spring.Comms;
using Spring.UI.Cell;
using Spring.UI.DisplayContainers;
using Spring.UI.Localization;
using Spring.UI.Panel.SubPanel.BottomBarButtons;
using Spring.UI.Popup;

namespace Spring.UI.Panel.SubPanel.Friends
{
	internal class FriendsListManager
	{
		public FriendsListManager(BrasaVel.UserData user, PanelBase rootPanel)
		{
			// Order matters: index 0 is Cancel and index 1 is Remove Friends, matching the switch
			// in the update.
			List<string> BottomButtonStrings = new List<string>
			{
				TextDB.GetText(StringID.Cancel),
				TextDB.GetText(StringID.RemoveFriends)
			};
			this.bottomButtonsManager = new BottomBarButtonManager(BottomButtonStrings, rootPanel);
			Vector2 Startpos = new Vector2(rootPanel.GetPanelStartX(), rootPanel.GetPanelStartY());
			// Endpos X is the panel width and Y is the space from the panel top down to the bottom
			// bar. For example, a 768 screen height, a 100 bar and a 60 panel start give 608.
			Vector2 Endpos = new Vector2(rootPanel.GetPanelSize().X, Sengine.ReferenceScreenRes.Y - this.bottomButtonsManager.GetBottomBarHeight() - rootPanel.GetPanelStartY());
			this.displayContainer = new FriendsListDisplayContainer();
			// The table width is the panel width minus its left/right border.
			this.displayContainer.SetupTable(TextDB.GetText(StringID.Friends), user, PartyType.FRIENDS, ColourData.TableColourData, AssetContainer.WhitePixelRect, TextJustification.Left, true, rootPanel.GetPanelSize().X - rootPanel.GetPanelBorderLeftRightWidth(), 100, Startpos, Endpos);
			rootPanel.SetHeaderText(TextDB.GetText(StringID.Friends));
			// In landscape, when the flag asks for it, the header back button is hidden and the
			// constructor ends early; otherwise the back button is shown.
			if (FlagSettings.RemoveSubPanelBackButtonIfLandScape && Orientation.IsLandscape)
			{
				rootPanel.SetHeaderBackButtonActive(false);
				return;
			}
			rootPanel.SetHeaderBackButtonActive(true);
		}

		public void UpdateFriendsListManager(Player player, BrasaVel.SocialManagerMain socialmanager, PanelBase rootPanel, float DeltaTime, Vector2 Offset, ref bool ClosePanel)
		{
			int SelectedCount;
			int XTap;
			int YTap;
			string YStrings;
			string XStrings;
			bool thiscellischecked;
			int bottomBarButtonTapIndex;
			// Values above -1 are treated as the index of the tapped bar button.
			this.bottomButtonsManager.UpdateBottomBarButtonManager(player, DeltaTime, Offset, out bottomBarButtonTapIndex);
			this.displayContainer.Update(player, Offset + new Vector2(rootPanel.GetPanelStartX() + rootPanel.GetPanelBorderLeftRightWidth(), rootPanel.GetPanelStartY()), DeltaTime, out SelectedCount, out XTap, out YTap, out YStrings, out XStrings, out thiscellischecked);
			// The bar changes only while at least one row is selected: a checked cell activates it
			// and an unchecked one deactivates it. With nothing selected, the bar keeps its
			// previous state.
			if (SelectedCount > 0)
			{
				if (thiscellischecked)
				{
					this.bottomButtonsManager.Activate();
				}
				else
				{
					this.bottomButtonsManager.Deactivate();
				}
			}
			if (bottomBarButtonTapIndex > -1)
			{
				switch (bottomBarButtonTapIndex)
				{
				case 0:
					ClosePanel = true;
					return;
				case 1:
					this.RemoveFriends(socialmanager, false);
					// SetPositionsOnRotate is rerun after the removal to lay the table out again.
					this.SetPositionsOnRotate();
					break;
				default:
					return;
				}
			}
		}

		private void RemoveFriends(BrasaVel.SocialManagerMain socialmanager, bool ForceRemoveFromAllParties = false)
		{
			List<string> UIDs = this.displayContainer.GetUIDForAllCheckedEntries(1);
			BrasaVel.UserData user = socialmanager.GetUser();
			int Failures = 0;
			int Successes = 0;
			for (int i = 0; i < UIDs.Count; i++)
			{
				bool firstoccurance;
				// Only calls that set firstoccurance count as successes.
				user.RemoveFriendByUID(UIDs[i], PartyType.FRIENDS, out firstoccurance, true);
				if (firstoccurance)
				{
					Successes++;
				}
			}
			// The popup receives both counts and is queued rather than shown at once.
			RemoveFriendsPopup p = new RemoveFriendsPopup(Successes, Failures);
			PopupQueueManager.Singleton.AddPopupToQueue(p);
		}

		public void DrawFriendsListManager(Vector2 Offset, SpringFont springfont, SpriteBatch spritebatch, PanelBase rootPanel)
		{
			// Uses the same shifted offset as the table update, so drawn rows match the touch
			// areas.
			this.displayContainer.Draw(Offset + new Vector2(rootPanel.GetPanelStartX() + rootPanel.GetPanelBorderLeftRightWidth(), rootPanel.GetPanelStartY()), 0f, AssetContainer.SocialSprite, springfont, spritebatch);
			this.bottomButtonsManager.DrawBottomBarButtonManager(Offset, springfont, spritebatch);
		}

		public void SetPositionsOnRotate()
		{
			this.displayContainer.SetPositionsOnRotate();
		}

		private BottomBarButtonManager bottomButtonsManager;

		private FriendsListDisplayContainer displayContainer;

		private int FriendCount;
	}
}
