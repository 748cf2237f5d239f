/*
 * Reports the result of removing friends. The base text stays empty and the frame is made taller,
 * while a ConfirmPartyAction supplies the content and the Ok button. Update, draw and layout each
 * hand the work to that action, and draw and layout run the base first.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GalvoVio;
using SEngine.Player;
using Spring.UI.Panel.SubPanel.Friends;

namespace Spring.UI.Popup
{
	/// <summary>
	/// The result of removing friends: a ConfirmPartyAction (the counts and its Ok button) in
	/// the popup frame.
	/// </summary>
	internal class RemoveFriendsPopup : PopupDialogBase
	{
		private ConfirmPartyAction confirmpartyaction;

		public RemoveFriendsPopup(int FriendsRemovedSuccessfully, int NumberOfFriendsNotRemovedDueToBeingInClan) : base("", 512f, 384f)
		{
			// This is set before any layout; AddPopupToQueue calls SetPositionsOnRotate, which
			// reads it.
			FrameSize = new Vector2(520f, 380f);
			confirmpartyaction = new ConfirmPartyAction(FriendsRemovedSuccessfully, NumberOfFriendsNotRemovedDueToBeingInClan);
		}

		internal override bool UpdatePopupDialogBase(Player player, BrasaVel.SocialManagerMain socialmanager, float DeltaTime, bool backButtonPressed)
		{
			// The popup closes when the action's update returns true or when the back key is
			// pressed; the base buttons are not consulted.
			return confirmpartyaction.UpdateConfirmPartyAction(player, Vector2.Zero, DeltaTime) || backButtonPressed;
		}

		internal override void DrawPopupDialogBase(SpringFont springfont, SpriteBatch spritebatch)
		{
			// The frame is drawn first so the action's content appears on top of it.
			base.DrawPopupDialogBase(springfont, spritebatch);
			confirmpartyaction.DrawConfirmPartyAction(Vector2.Zero, springfont, spritebatch);
		}

		internal override void SetPositionsOnRotate()
		{
			base.SetPositionsOnRotate();
			confirmpartyaction.SetPositionsOnRotate(AssetContainer.Font);
		}
	}
}
