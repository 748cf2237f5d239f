/*
 * Lets the player type a friend code on an on-screen keyboard and submit it. The constructor seeds
 * the keyboard with the player's own code when they are signed in to the friend-code service. Each
 * update feeds touch input to the keyboard. On a finished entry it checks the friends party, then
 * queues either an "already your friend" popup or an add-friend popup. SetPositionsOnRotate builds
 * the instruction paragraph and must run before the first draw, because the paragraph field is
 * only created there. Update and draw both shift the offset by one full reference screen, down in
 * landscape and right in portrait.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GalvoVio;
using SEngine.Player;
using SEngine.Rendering;
using GalvoVio.Text;
using Spring.Comms;
using Spring.UI.Keyboard;
using Spring.UI.Localization;
using Spring.UI.Popup;
using BrasaVel;
using BrasaVel.Friends;
using TRC_Helper;

namespace Spring.UI.Panel.SubPanel.FriendCode
{
	internal class AddFriendWithCodeManager
	{
		public AddFriendWithCodeManager(PanelBase rootPanel, BrasaVel.SocialManagerMain socialmanager)
		{
			this.keyboardlayoutholder = new KeyboardLayoutHolder(12, rootPanel);
			bool loggedIn = false;
			// GetThisSocialPair reports through loggedIn whether the user is signed in for
			// FL_FRIENDCODE; sp.UID is read only when that flag is set.
			SocialPair sp = socialmanager.GetUser().GetThisSocialPair(SocialType.FL_FRIENDCODE, out loggedIn);
			if (loggedIn)
			{
				this.keyboardlayoutholder.SetYourOwnCode(sp.UID);
			}
			this.ShowingWaitScreen = false;
		}

		public bool UpdateAddFriendWithCodeManager(float DeltaTime, Vector2 Offset, Player player, BrasaVel.SocialManagerMain socialmanager)
		{
			// DrawAddFriendWithCodeManager applies the same shift, so touch areas and drawn keys
			// line up.
			if (Orientation.IsLandscape)
			{
				Offset.Y += Sengine.ReferenceScreenRes.Y;
			}
			else
			{
				Offset.X += Sengine.ReferenceScreenRes.X;
			}
			// While this flag is set, keyboard input is skipped for the whole update.
			if (!this.ShowingWaitScreen)
			{
				bool TapDone;
				// TapDone comes back true when the keyboard reports a finished entry;
				// CurrentString then holds the typed code.
				this.keyboardlayoutholder.UpdateKeyLayoutHolder(player, Offset, DeltaTime, out TapDone);
				if (TapDone)
				{
					bool lookatidsprefix;
					// The friends party is fetched only to test for a duplicate; the prefix out
					// value is not consulted.
					PartyList list = socialmanager.GetUser().Partylists.GetThisParty(PartyType.FRIENDS, out lookatidsprefix);
					// A code already in the friends list stops here with an OK-only popup, and no
					// add popup is built.
					if (list.HasThisUser(this.keyboardlayoutholder.CurrentString, SocialType.FL_FRIENDCODE, socialmanager.GetUser()))
					{
						PopupDialogBase popupstop = new PopupDialogBase("This person is already your friend!", 512f, 384f);
						popupstop.AddButton("OK", true);
						PopupQueueManager.Singleton.AddPopupToQueue(popupstop);
						return false;
					}
					// Otherwise a popup is built from the typed code and the social manager and
					// handed to the shared popup queue.
					AddFriendWithCodePopup p = new AddFriendWithCodePopup(this.keyboardlayoutholder.CurrentString, socialmanager);
					PopupQueueManager.Singleton.AddPopupToQueue(p);
				}
			}
			return false;
		}

		public void DrawAddFriendWithCodeManager(Vector2 Offset, Texture2D gameSprite, SpringFont springfont, SpriteBatch spritebatch)
		{
			if (Orientation.IsLandscape)
			{
				Offset.Y += Sengine.ReferenceScreenRes.Y;
			}
			else
			{
				Offset.X += Sengine.ReferenceScreenRes.X;
			}
			// LinePos is relative to the shifted offset, so the instructions move with the
			// keyboard.
			this.teletext.DrawParagraphTeletext(springfont, spritebatch, Offset + this.LinePos, true);
			this.keyboardlayoutholder.DrawKeyLayoutHolder(spritebatch, gameSprite, springfont, Offset);
		}

		public void SetPositionsOnRotate(PanelBase rootPanel)
		{
			// A fresh paragraph is built on every rotation and replaces the previous one.
			this.teletext = new ParagraphTeletext(false);
			float scale = OrientationMath.GetScaleToMatchRotation(3f, false);
			float width = 300f;
			if (!Orientation.IsLandscape)
			{
				width = 200f;
			}
			// The paragraph wraps at the shared sub-panel width, with a scale derived from 3 by
			// the rotation helper.
			this.teletext.SetUpParagraphScaleCorrect(AssetContainer.Font, TextDB.GetText(StringID.AddInstructions), SpringUI_Main.SubPanelWidth, scale, TextSettings.LineHeightMultiplier);
			this.teletext.SetUpperCase(Themes.CurrentTheme.RenderTextInCaps);
			this.teletext.AutoCompleteParagraph();
			this.teletext.linemaker.SetAllColours(ColourData.TextColour);
			// The text is centred horizontally on the panel, 50 units below its top edge.
			this.LinePos = new Vector2(rootPanel.GetPanelCenterX(), rootPanel.GetPanelStartY() + 50f);
			this.keyboardlayoutholder.SetPositionsOnRotate(rootPanel);
		}

		private KeyboardLayoutHolder keyboardlayoutholder;

		private ParagraphTeletext teletext;

		private Vector2 LinePos;

		/// <summary>
		/// Set false in the constructor; while true, update leaves the keyboard untouched.
		/// </summary>
		private bool ShowingWaitScreen;
	}
}
