/*
 * Chooses and draws the header and body text for a linked-game info screen. The constructor checks
 * whether the user is signed in for the given social type. Signed out, it shows the sign-in header
 * and a hint or download prompt, and sets HasButton. Signed in, it shows the linked header and a
 * success or unlocked message. A per-type game name fills the formatted messages, and drawing
 * places the description 60 units below the header, both moved by the caller's offset.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GalvoVio;
using SEngine.Rendering;
using Spring.Comms;
using Spring.UI.Localization;

namespace Spring.UI.Panel.SubPanel.SignInInfo
{
	internal class TextStuff : GameObject
	{
		public TextStuff(BrasaVel.SocialManagerMain socialmanager, SocialType type)
		{
			// IsReadyToUnlock is set false here and not changed anywhere in this constructor.
			this.IsReadyToUnlock = false;
			this.HasButton = false;
			BrasaVel.UserData userData = socialmanager.GetUser();
			bool signedIn = false;
			// Only the signed-in out value is used; the returned pair is discarded.
			userData.socialpaircontainer.GetThisSocialPair(type, out signedIn);
			this.Text = TextDB.GetText(StringID.SignInHeader);
			if (signedIn)
			{
				this.Text = TextDB.GetText(StringID.GameLinkedHeader);
			}
			// Types without a case keep the generic word "game" in the formatted text.
			string gameString = "game";
			switch (type)
			{
			case SocialType.FACEBOOK_LIKE:
				gameString = "The Last Vikings";
				break;
			case SocialType.AD_TO_GAME_ADSWHIRL_CAMPAIGNCLICKER:
				gameString = "Campaign Clicker";
				break;
			case SocialType.AD_TO_GAME_ADSWHIRL_DESERTISLAND:
				gameString = "Desert Island Fishing";
				break;
			case SocialType.PLAY_TCGFLPREPACK:
				gameString = "Tiny Dice Dungeon";
				break;
			case SocialType.AD_TO_GAME_ADMOB_NYANCAT:
				gameString = "PixoCities";
				break;
			case SocialType.AD_TO_GAME_ADSWHIRL_FLPROPACK:
				gameString = "Prison Planet";
				break;
			case SocialType.AD_TO_GAME_ADMOB_LEGENDOFEVIL:
				gameString = "The Legend of Evil";
				break;
			case SocialType.AD_TO_GAME_ADMOB_FLIPFLOP:
				gameString = "Tiny Decks & Dungeons";
				break;
			}
			string bodyText;
			if (!signedIn)
			{
				this.HasButton = true;
				// FACEBOOK_LIKE uses fixed hint text instead of the formatted download prompt, so
				// the game name is not inserted for it.
				if (type == SocialType.FACEBOOK_LIKE)
				{
					bodyText = TextDB.GetText(StringID.VikingHint);
				}
				else
				{
					bodyText = string.Format(TextDB.GetText(StringID.DownloadToLink), gameString);
				}
			}
			else if (type == SocialType.FACEBOOK_LIKE)
			{
				bodyText = TextDB.GetText(StringID.VikingNowUnlocked);
			}
			else
			{
				bodyText = string.Format(TextDB.GetText(StringID.SuccessfulLink), gameString);
			}
			// Both strings are upper-cased before the description is built, so the description
			// receives the final casing.
			if (Themes.CurrentTheme.RenderTextInCaps)
			{
				bodyText = bodyText.ToUpper();
				this.Text = this.Text.ToUpper();
			}
			base.SetAllColours(ColourData.TextColour);
			this.Description = new LinkAccountDescription(bodyText, false);
		}

		public void DrawTextStuff(Vector2 offset, SpringFont springfont, SpriteBatch spritebatch)
		{
			TextFunctions.DrawJustifiedText(this.Text, base.scale, this.vLocation + offset, base.GetColour(), this.fAlpha, springfont, spritebatch, false, Themes.CurrentTheme.RenderTextInCaps);
			this.Description.DrawLinkAccountDescription(this.vLocation + offset + this.ParagraphOffset, springfont, spritebatch);
		}

		public void SetPositionsOnRotate(float x)
		{
			// The header scale is derived from 3 by the rotation helper.
			this.scale = OrientationMath.GetScaleToMatchRotation(3f, false);
			this.vLocation = new Vector2(x, 250f);
			// The description is drawn 60 units below the header.
			this.ParagraphOffset = new Vector2(0f, 60f);
			this.SetAllColours(ColourData.TextColour);
			this.Description.SetPositionsOnRotate();
		}

		private Vector2 ParagraphOffset;

		private string Text;

		private LinkAccountDescription Description;

		public bool HasButton;

		public bool IsReadyToUnlock;
	}
}
