/*
 * Builds one button that reads Unlock when the reward is ready, or the localized visit-store text
 * otherwise, and sizes it to fit its label. Update and draw take an allowed flag. When the flag is
 * false the button is not drawn and never reports a press, though it still animates.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GalvoVio;
using SEngine.Player;
using Spring.UI.ButtonNew;
using Spring.UI.Localization;

namespace Spring.UI.Panel.SubPanel.SignInInfo
{
	internal class LinkedAccountButtons
	{
		public LinkedAccountButtons(bool isReadyToUnlock)
		{
			string text;
			if (isReadyToUnlock)
			{
				text = "Unlock";
			}
			else
			{
				text = TextDB.GetText(StringID.Visitstore);
			}
			if (Themes.CurrentTheme.RenderTextInCaps)
			{
				text = text.ToUpper();
			}
			float buttonlength = Factory.ButtonFactory.BUTTON_LENGTH_SMALL;
			// The length grows from small to medium when three times the measured text width
			// exceeds the small length. For example, with a small length of 100, text 40 wide
			// gives 120 and switches to medium.
			if (SpringFontUtil.MeasureString(text, AssetContainer.Font).X * 3f > buttonlength)
			{
				buttonlength = Factory.ButtonFactory.BUTTON_LENGTH_MEDIUM;
			}
			this.Button = Factory.ButtonFactory.CreateNewButton(text, Generic.DefaultButtonLength.COUNT, buttonlength);
		}

		public bool UpdateLinkedAccountButtons(Player player, float deltatime, Vector2 offset, bool allowed)
		{
			// Hover is cleared before each update, so no hover state carries over between frames.
			this.Button.SetIsMouseOver(false);
			this.Button.Update(deltatime);
			return allowed && this.Button.CheckTouch(player, offset, true, false);
		}

		public void DrawLinkedAccountButtons(Vector2 offset, SpringFont springfont, SpriteBatch spritebatch, bool allowed)
		{
			if (allowed)
			{
				this.Button.DrawButtonBase(offset, springfont, spritebatch);
			}
		}

		public void SetPositionsOnRotate(float x)
		{
			this.Button.SetPositionsOnRotate();
			// The Y position is fixed at 650; only X follows the caller.
			this.Button.SetLocation(new Vector2(x, 650f));
		}

		private newButtonBase Button;
	}
}
