using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GalvoVio;
using Spring.Comms;

namespace Spring.UI.SocialLoginStatus
{
	/// <summary>
	/// The icon of an account kind (a sign-in or a linked game), faded while the player holds no
	/// such account. This source has no icon art, so the icon is a blank square of the art's cell
	/// size, IconCellSize at scale 1.
	/// </summary>
	internal class SocialIcon : GameObject
	{
		internal const float IconCellSize = 16f;

		private SocialType socialtype;
		private BrasaVel.SocialManagerMain socialmanager;

		public SocialIcon(SocialType _socialtype, BrasaVel.SocialManagerMain _socialmanager)
		{
			socialtype = _socialtype;
			socialmanager = _socialmanager;
			DrawRect = AssetContainer.WhitePixelRect;
			SetDrawOriginToCentre();
		}

		public SocialType GetSocialType()
		{
			return socialtype;
		}

		public void DrawSocialIcon(Vector2 Offset, SpriteBatch spritebatch)
		{
			bool HasThisSocial;
			socialmanager.GetUser().GetThisSocialPair(socialtype, out HasThisSocial);
			float alpha = fAlpha;
			if (!HasThisSocial)
			{
				fAlpha *= 0.5f;
			}
			Draw(spritebatch, AssetContainer.SocialSprite, Offset, new Vector2(scale * IconCellSize));
			fAlpha = alpha;
		}
	}
}
