using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GalvoVio;
using SEngine.Player;

namespace Spring.UI.Popup
{
	/// <summary>
	/// The overlay's popups, shown one at a time in the order they came, over a dark backdrop.
	/// While one shows it takes the frame's taps and the back key, so nothing under it reacts.
	/// </summary>
	internal class PopupQueueManager
	{
		public static PopupQueueManager Singleton = new PopupQueueManager();

		private List<PopupDialogBase> Queue = new List<PopupDialogBase>();
		private ScreenFade Backdrop;

		private PopupQueueManager()
		{
			Backdrop = new ScreenFade(AssetContainer.WhitePixelRect, false);
			Backdrop.SetAlpha(false, 0f, 0.6f, 0.6f);
		}

		public void AddPopupToQueue(PopupDialogBase popup)
		{
			popup.SetPositionsOnRotate();
			Queue.Add(popup);
		}

		public void ClearPopupQueue()
		{
			Queue.Clear();
		}

		public bool PopupActive()
		{
			return Queue.Count > 0;
		}

		public void UpdatePopupQueueManager(Player player, BrasaVel.SocialManagerMain socialmanager, float DeltaTime, ref bool backButtonPressed)
		{
			if (Queue.Count == 0)
			{
				return;
			}
			if (Queue[0].UpdatePopupDialogBase(player, socialmanager, DeltaTime, backButtonPressed))
			{
				Queue.RemoveAt(0);
			}
			backButtonPressed = false;
			player.touchinput.ReleaseTapArray[0] = new Vector2(-1000f, -1000f);
			player.touchinput.MultiTouchTapArray[0] = new Vector2(-1000f, -1000f);
		}

		public void DrawPopupQueueManager(SpringFont springfont, SpriteBatch spritebatch)
		{
			if (Queue.Count == 0)
			{
				return;
			}
			Backdrop.DrawFade(spritebatch, AssetContainer.SocialSprite);
			Queue[0].DrawPopupDialogBase(springfont, spritebatch);
		}

		public void SetPositionsOnRotate()
		{
			for (int i = 0; i < Queue.Count; i++)
			{
				Queue[i].SetPositionsOnRotate();
			}
		}
	}
}
