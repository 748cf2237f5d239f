/*
 * Shows a centred message in a sub-panel that cannot show its normal content, and leaves that
 * state once the blocking condition clears. The constructor picks the text by precedence: server
 * not connected, then waiting for friends, then the add-friends text, then plain not signed in.
 * Each update polls either the server connection or the static friends-fetch flag. When that
 * condition clears, it asks SocialRenderSubPanel to switch back to the stored sub-state.
 * SetPositionsOnRotate creates the paragraph and must run before drawing.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GalvoVio;
using SEngine.Player;
using SEngine.Rendering;
using GalvoVio.Text;
using Spring.Comms;
using Spring.UI.Localization;
using BrasaVel;
using TRC_Helper;

namespace Spring.UI.Panel.SubPanel.MustSignInMessage
{
	internal class NotSignedInMessage
	{
		public NotSignedInMessage(SubPanelState _state, bool _ServerNotConnected)
		{
			this.ServerNotConnected = _ServerNotConnected;
			this.CurrentSubState = _state;
			this.MasterText = TextDB.GetText(StringID.NotSignedIn);
			if (this.CurrentSubState == SubPanelState.ADD_FRIENDS_LIST)
			{
				this.MasterText = TextDB.GetText(StringID.AddFacebookFriends);
			}
			// Only the friends list waits on the login fetch; IsWaitingToFetchFriends records that
			// this instance must watch for the fetch to end.
			if (this.CurrentSubState == SubPanelState.FRIENDS_LIST && BrasaVel.SocialManagerMain.WaitingToGetFriendsListOnLogin)
			{
				this.MasterText = "Please wait while we retrieve your friends...";
				this.IsWaitingToFetchFriends = true;
			}
			// Checked last, so a lost server connection overrides any text chosen above.
			if (this.ServerNotConnected)
			{
				this.MasterText = TextDB.GetText(StringID.WaitingForServer);
			}
			if (Themes.CurrentTheme.RenderTextInCaps)
			{
				this.MasterText = this.MasterText.ToUpper();
			}
		}

		public void UpdateSignInMessage(float deltaTime)
		{
			// The server check comes first; while this instance was built as disconnected, the
			// friends-fetch branch is never reached.
			if (this.ServerNotConnected)
			{
				if (Comms.SpringCommManager.Singleton.ConnectedToServer)
				{
					// Once connected, the same sub-state is requested again and this update ends.
					SocialRenderSubPanel.ChangeSubPanelState(this.CurrentSubState, true, false);
					return;
				}
			}
			else if (this.CurrentSubState == SubPanelState.FRIENDS_LIST && this.IsWaitingToFetchFriends && !BrasaVel.SocialManagerMain.WaitingToGetFriendsListOnLogin)
			{
				SocialRenderSubPanel.ChangeSubPanelState(this.CurrentSubState, true, false);
			}
		}

		public void DrawNotSignedInMessage(Vector2 Offset, SpringFont springfont, SpriteBatch spritebatch)
		{
			this.paragraph.DrawParagraphTeletext(springfont, spritebatch, Offset + this.Position, true);
		}

		public void SetPositionsOnRotate(PanelBase rootPanel)
		{
			this.paragraph = new ParagraphTeletext(false);
			float scale = OrientationMath.GetScaleToMatchRotation(3f, false);
			// The reduction shrinks the width as the scale grows: a scale of 3 keeps 210, and a
			// scale of 6 gives 210 × 0.5 = 105.
			float reduction = 3f / scale;
			float width = 210f * reduction;
			if (!Orientation.IsLandscape)
			{
				width = 140f * Sengine.DifferenceInXWidthWhenInPortrait_ReductionMultiplierEquivilant;
			}
			this.paragraph.SetUpParagraph(AssetContainer.Font, this.MasterText, width, scale, TextSettings.LineHeightMultiplier);
			this.paragraph.AutoCompleteParagraph();
			// Centred horizontally, 100 units above the panel's vertical centre.
			this.Position = new Vector2(rootPanel.GetPanelCenterX(), rootPanel.GetPanelCenterY() - 100f);
			this.paragraph.linemaker.SetAllColours(ColourData.TextColour);
			this.paragraph.SetUpperCase(Themes.CurrentTheme.RenderTextInCaps);
		}

		public ParagraphTeletext paragraph;

		private string MasterText;

		private Vector2 Position;

		private bool ServerNotConnected;

		private SubPanelState CurrentSubState;

		private bool IsWaitingToFetchFriends;
	}
}
