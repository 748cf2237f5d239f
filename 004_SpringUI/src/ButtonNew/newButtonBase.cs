using Microsoft.Xna.Framework;
using SEngine.Player;
using Spring.UI.Generic;

namespace Spring.UI.ButtonNew
{
	/// <summary>
	/// A button that reads the player's touches itself. ButtonFactory makes them.
	/// </summary>
	internal class newButtonBase : ButtonBase
	{
		public newButtonBase(string _Text, DefaultButtonLength defaultlength, float width, float height) : base(_Text, defaultlength, width, height, false)
		{
		}

		public void Update(float DeltaTime)
		{
			UpdateFF_Button(DeltaTime);
		}

		/// <summary>
		/// OnRelease counts a finger lifted on the button, else one put down on it. WatchMouseOver
		/// lights the button while a finger is on it.
		/// </summary>
		public bool CheckTouch(Player player, Vector2 Offset, bool OnRelease, bool WatchMouseOver)
		{
			if (WatchMouseOver)
			{
				IsMouseOver = Contains(player.touchinput.TouchLocation, Offset);
			}
			bool MouseOver;
			return CheckTouch(OnRelease ? player.touchinput.ReleaseTapArray[0] : player.touchinput.MultiTouchTapArray[0], Offset, out MouseOver);
		}

		public void SetLocation(Vector2 location)
		{
			Location = location;
		}

		public void SetPositionsOnRotate()
		{
			SetTextScale();
		}

		public void SetIsMouseOver(bool MouseOver)
		{
			IsMouseOver = MouseOver;
		}
	}
}
