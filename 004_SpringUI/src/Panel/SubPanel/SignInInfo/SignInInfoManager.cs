/*
 * Assembles the info screen for one linked social type: an icon, header and body text, and a
 * single button. The text object decides whether the button is shown and whether the reward is
 * ready. A press while the reward is not ready opens an external link chosen from the icon's
 * social type. SetPositionsOnRotate places all three parts in one vertical column at the given X.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GalvoVio;
using SEngine.Player;
using SEngine.Rendering;
using Spring.Comms;

namespace Spring.UI.Panel.SubPanel.SignInInfo
{
	internal class SignInInfoManager
	{
		public SignInInfoManager(SocialType type, BrasaVel.SocialManagerMain socialmanager)
		{
			this.Icon = new SocialLoginStatus.SocialIcon(type, socialmanager);
			this.Text = new TextStuff(socialmanager, type);
			// The button label depends on IsReadyToUnlock, so the text object must be built first.
			this.LinkedButtons = new LinkedAccountButtons(this.Text.IsReadyToUnlock);
		}

		public bool UpdateSignInInfoManager(Player player, float deltaTime, Vector2 offset)
		{
			// A press on a shown button opens the store only when the reward is not ready; a press
			// while ready does nothing here.
			if (this.LinkedButtons.UpdateLinkedAccountButtons(player, deltaTime, offset, this.Text.HasButton) && !this.Text.IsReadyToUnlock)
			{
				this.OpenAppStore();
			}
			return false;
		}

		public void DrawSignInInfoManager(Vector2 offset, SpringFont springfont, SpriteBatch spritebatch)
		{
			this.Text.DrawTextStuff(offset, springfont, spritebatch);
			this.LinkedButtons.DrawLinkedAccountButtons(offset, springfont, spritebatch, this.Text.HasButton);
			this.Icon.DrawSocialIcon(offset, spritebatch);
		}

		private void OpenAppStore()
		{
			// Social types without a case below keep this website link.
			ExternalLinks link = ExternalLinks.LINK_TO_WEBSITE;
			switch (this.Icon.GetSocialType())
			{
			case SocialType.FACEBOOK_LIKE:
				link = ExternalLinks.LITV_FACEBOOK_PAGE;
				break;
			case SocialType.AD_TO_GAME_ADSWHIRL_CAMPAIGNCLICKER:
				link = ExternalLinks.CAMPAIGN_CLICKER_FACEBOOK_PAGE;
				break;
			case SocialType.AD_TO_GAME_ADSWHIRL_DESERTISLAND:
				link = ExternalLinks.DESERT_ISLAND_FACEBOOK_PAGE;
				break;
			case SocialType.PLAY_TCGFLPREPACK:
				link = ExternalLinks.FL_TCG_FACEBOOK_PAGE;
				break;
			}
			AppStoreLinker.OpenAppStore(link, false);
		}

		public void SetPositionsOnRotate(float x)
		{
			this.LinkedButtons.SetPositionsOnRotate(x);
			this.Text.SetPositionsOnRotate(x);
			this.Icon.vLocation.Y = 485f;
			if (!Orientation.IsLandscape)
			{
				float yindistance = 90f;
				// In portrait the icon moves by 90 times the wide-screen multiplier, minus 90. A
				// multiplier of 1 leaves it at 485; a multiplier of 1.5 moves it to 530.
				this.Icon.vLocation.Y = this.Icon.vLocation.Y + Sengine.UltraWideSreenUpwardsMultiplier * yindistance - yindistance;
			}
			this.Icon.scale = OrientationMath.GetScaleToMatchRotation(5f, false);
			// The rotation-matched scale is further reduced by the screen ratio's Y multiplier.
			this.Icon.scale *= Sengine.ScreenRationReductionMultiplier.Y;
			this.Icon.vLocation.X = x;
			this.Icon.SetAlpha(1f);
			this.Icon.SetAllColours(Vector3.One);
		}

		private SocialLoginStatus.SocialIcon Icon;

		private TextStuff Text;

		private LinkedAccountButtons LinkedButtons;
	}
}
