/*
 * Wraps the sign-in and link info view for one social type and shifts it one reference screen
 * over: along X in portrait, along Y in landscape. A static active flag, set on construction,
 * gates every update. When the inner manager reports done, the first report sets Back and clears
 * the flag, so later updates do nothing until a new instance is built. The static Offset is reset
 * to zero on construction.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GalvoVio;
using SEngine.Player;
using Spring.Comms;
using Spring.UI.Panel.SubPanel.SignInInfo;

namespace Spring.UI.Panel.SubPanel.LinkedGameInfo
{
	internal class LinkedGameManager
	{
		public LinkedGameManager(SocialType type, BrasaVel.SocialManagerMain socialmanager, float frameCenterX)
		{
			this.Exiting = false;
			LinkedGameManager.Offset = Vector2.Zero;
			// The flag is static and shared by all instances, so constructing any instance
			// re-enables updates.
			LinkedGameManager.LinkedGameManagerActive = true;
			this.SignInInfo = new SignInInfoManager(type, socialmanager);
			this.SetPositionsOnRotate(frameCenterX);
		}

		public void UpdateLinkedGameManager(Player player, float deltaTime, Vector2 offset, ref bool Back)
		{
			if (!LinkedGameManager.LinkedGameManagerActive)
			{
				return;
			}
			if (!Orientation.IsLandscape)
			{
				offset.X += Sengine.ReferenceScreenRes.X;
			}
			else
			{
				offset.Y += Sengine.ReferenceScreenRes.Y;
			}
			// Exiting stops a second report from setting Back again.
			if (this.SignInInfo.UpdateSignInInfoManager(player, deltaTime, offset) && !this.Exiting)
			{
				this.Exiting = true;
				Back = true;
				LinkedGameManager.LinkedGameManagerActive = false;
			}
		}

		public void DrawLinkedGameManager(Vector2 offset, SpringFont springfont, SpriteBatch spritebatch)
		{
			if (!Orientation.IsLandscape)
			{
				offset.X += Sengine.ReferenceScreenRes.X;
			}
			else
			{
				offset.Y += Sengine.ReferenceScreenRes.Y;
			}
			this.SignInInfo.DrawSignInInfoManager(offset, springfont, spritebatch);
		}

		public void SetPositionsOnRotate(float centerX)
		{
			this.SignInInfo.SetPositionsOnRotate(centerX);
		}

		internal static bool LinkedGameManagerActive;

		internal static Vector2 Offset;

		private SignInInfoManager SignInInfo;

		private SocialType Type;

		private Vector2 LocalOffset;

		private bool Exiting;
	}
}
