/*
 * Shows a short result message about removing friends, with an OK button. The constructor composes
 * the message from two counts and creates the button. SetPositionsOnRotate then places the button
 * and builds the paragraph, so it must run before the first draw. Update returns whether the
 * button caught the latest released tap.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GalvoVio;
using SEngine.Player;
using SEngine.Rendering;
using GalvoVio.Text;
using Spring.UI.Generic;
using Spring.UI.Localization;
using TRC_Helper;

namespace Spring.UI.Panel.SubPanel.Friends
{
	internal class ConfirmPartyAction
	{
		/// <summary>
		/// Example: (2, 1) gives "2  removed successfully. 1  removed failed because they are still
		/// in your clan". (0, 3) appends the clan part to a null BaseText, which C# concatenation
		/// treats as empty. (0, 0) gives a single space, so the paragraph still has text.
		/// </summary>
		public ConfirmPartyAction(int FriendsRemovedSuccessfully, int NumberOfFriendsNotRemovedDueToBeingInClan)
		{
			if (FriendsRemovedSuccessfully > 0)
			{
				this.BaseText = FriendsRemovedSuccessfully.ToString() + "  removed successfully";
			}
			if (NumberOfFriendsNotRemovedDueToBeingInClan > 0)
			{
				if (FriendsRemovedSuccessfully > 0)
				{
					this.BaseText += ". ";
				}
				this.BaseText = this.BaseText + NumberOfFriendsNotRemovedDueToBeingInClan.ToString() + "  removed failed because they are still in your clan";
			}
			if (FriendsRemovedSuccessfully == 0 && NumberOfFriendsNotRemovedDueToBeingInClan == 0)
			{
				this.BaseText = " ";
			}
			this.Create();
		}

		public bool UpdateConfirmPartyAction(Player player, Vector2 Offset, float DeltaTime)
		{
			bool buttonPressed;
			this.button.UpdateFF_Button(DeltaTime);
			// Only the first entry of the released-tap array is tested, and the hover out value is
			// discarded.
			return this.button.CheckTouch(player.touchinput.ReleaseTapArray[0], Offset, out buttonPressed);
		}

		public void DrawConfirmPartyAction(Vector2 Offset, SpringFont springfont, SpriteBatch spritebatch)
		{
			this.teletext.DrawParagraphTeletext(springfont, spritebatch, Offset + this.LinePos, true);
			this.button.DrawButtonBase(Offset, springfont, spritebatch);
		}

		private void Create()
		{
			// The button is created at construction so update can run; its location is set later,
			// in SetPositionsOnRotate.
			this.button = new ButtonBase("Ok", DefaultButtonLength.COUNT, 100f, 50f, true);
		}

		public void SetPositionsOnRotate(SpringFont springfont)
		{
			// The button position is fixed at (512, 500) whatever the panel geometry.
			this.button.Location = new Vector2(512f, 500f);
			this.teletext = new ParagraphTeletext(false);
			// Portrait keeps scale 4 and narrows the wrap width to 200; landscape overrides the
			// scale with 3 and keeps width 300.
			float scale = OrientationMath.GetScaleToMatchRotation(4f, false);
			float width = 300f;
			if (Orientation.IsLandscape)
			{
				scale = OrientationMath.GetScaleToMatchRotation(3f, false);
			}
			else
			{
				width = 200f;
			}
			// The wrap width also goes through the rotation helper, so 300 or 200 is adapted to
			// the orientation.
			this.teletext.SetUpParagraph(springfont, this.BaseText, OrientationMath.GetScaleToMatchRotation(width, true), scale, TextSettings.LineHeightMultiplier);
			this.teletext.AutoCompleteParagraph();
			this.teletext.linemaker.SetAllColours(Vector3.One);
			// The paragraph sits at x 512, 240 units below the first padding value.
			this.LinePos = new Vector2(512f, SpringUI_Main.Paddings[0] + 240f);
		}

		private ButtonBase button;

		private ParagraphTeletext teletext;

		private Vector2 LinePos;

		private string BaseText;
	}
}
