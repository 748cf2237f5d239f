/*
 * A button labelled with the localized go-to-login text; its update animates it and reports a
 * press when the first released tap lands on it.
 */
using Microsoft.Xna.Framework;
using GalvoVio;
using SEngine.Player;
using Spring.Comms;
using Spring.UI.Generic;
using Spring.UI.Localization;
using Spring.UI.Popup;

namespace Spring.UI.Panel.SubPanel.MustSignInMessage
{
	internal class GoToLoginButton : ButtonBase
	{
		public GoToLoginButton() : base(TextDB.GetText(StringID.GoToLoginPageButton), DefaultButtonLength.SMALL, -1f, 50f, true)
		{
		}

		public bool UpdateGoToLoginButton(Player player, float DeltaTime, Vector2 offset)
		{
			this.UpdateFF_Button(DeltaTime);
			bool ButtonPressed = false;
			// A released tap with negative X is not hit-tested and counts as no tap.
			if (player.touchinput.ReleaseTapArray[0].X >= 0f)
			{
				bool isMouseOver;
				if (base.CheckTouch(player.touchinput.ReleaseTapArray[0], offset, out isMouseOver))
				{
					ButtonPressed = true;
				}
			}
			return ButtonPressed;
		}
	}
}
