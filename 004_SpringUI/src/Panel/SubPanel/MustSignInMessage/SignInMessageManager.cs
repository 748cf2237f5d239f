/*
 * Combines the not-signed-in message with an optional go-to-login button, and slides both off
 * screen once the button is pressed. The button exists only when the server is connected and no
 * friends fetch is pending; otherwise the header reads Waiting. A float lerper drives the slide.
 * Update and draw both add its value times a reference screen dimension to the offset. Callers use
 * LerpComplete to learn when the slide has reached 1.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GalvoVio;
using SEngine.Player;
using Spring.Comms;
using Spring.UI.ButtonNew;
using Spring.UI.Factory;
using Spring.UI.Generic;
using Spring.UI.Localization;

namespace Spring.UI.Panel.SubPanel.MustSignInMessage
{
	internal class SignInMessageManager
	{
		public SignInMessageManager(SubPanelState state, bool serverNotConnected, PanelBase rootPanel, bool WaitingToRetrieveFriends = false)
		{
			this.lerper = new LerpHandler_Float();
			this.message = new NotSignedInMessage(state, serverNotConnected);
			if (!serverNotConnected && !WaitingToRetrieveFriends)
			{
				this.GoToSocialSignInButton = ButtonFactory.CreateNewButton(TextDB.GetText(StringID.GoToLoginPageButton), DefaultButtonLength.MEDIUM, Factory.ButtonFactory.BUTTON_LENGTH_SMALL);
				// The button sits at the panel's centre X, 20% of the panel height below its
				// centre; for example, a 600-high panel puts it 120 below centre.
				this.GoToSocialSignInButton.SetLocation(new Vector2(rootPanel.GetPanelCenterX(), rootPanel.GetPanelCenterY() + rootPanel.GetPanelSize().Y * 0.2f));
			}
			else
			{
				rootPanel.SetHeaderText(TextDB.GetText(StringID.Waiting));
			}
			rootPanel.SetHeaderBackButtonActive(true);
			this.SetPositionsOnRotate(rootPanel);
		}

		public bool LerpComplete()
		{
			// Holds only when Value equals 1 exactly.
			return this.lerper.Value == 1f;
		}

		public void UpdateSignInMessageManager(Player player, float DeltaTime, Vector2 offset, ref bool closePanel, out bool goToSignIn)
		{
			// The lerper advances before the offset is computed, so this frame's touch test uses
			// the updated slide position.
			this.lerper.UpdateLerpHandler(DeltaTime);
			goToSignIn = false;
			if (Orientation.IsLandscape)
			{
				offset.Y += Sengine.ReferenceScreenRes.Y * this.lerper.Value;
			}
			else
			{
				offset.X += Sengine.ReferenceScreenRes.X * this.lerper.Value;
			}
			if (this.GoToSocialSignInButton != null)
			{
				this.GoToSocialSignInButton.Update(DeltaTime);
				// The press starts a slide from 0 to 1; goToSignIn is true only on the frame of
				// the press.
				if (this.GoToSocialSignInButton.CheckTouch(player, offset, true, false))
				{
					goToSignIn = true;
					this.lerper.SetLerp(true, 0f, 1f, 3f, false);
				}
			}
			// The message still polls every frame, including during the slide, so it can switch
			// the sub-panel state itself.
			this.message.UpdateSignInMessage(DeltaTime);
		}

		public void DrawSignInMessageManager(Vector2 offset, SpringFont springfont, SpriteBatch spritebatch)
		{
			if (Orientation.IsLandscape)
			{
				offset.Y += Sengine.ReferenceScreenRes.Y * this.lerper.Value;
			}
			else
			{
				offset.X += Sengine.ReferenceScreenRes.X * this.lerper.Value;
			}
			this.message.DrawNotSignedInMessage(offset, springfont, spritebatch);
			if (this.GoToSocialSignInButton != null)
			{
				this.GoToSocialSignInButton.DrawButtonBase(offset, springfont, spritebatch);
			}
		}

		public void SetPositionsOnRotate(PanelBase rootPanel)
		{
			this.message.SetPositionsOnRotate(rootPanel);
			if (this.GoToSocialSignInButton != null)
			{
				this.GoToSocialSignInButton.SetPositionsOnRotate();
			}
		}

		private NotSignedInMessage message;

		public LerpHandler_Float lerper;

		private newButtonBase GoToSocialSignInButton;
	}
}
