/*
 * Maps a controller family, button, press state and button style to the rectangle of that button's
 * icon by handing off to the Switch, Xbox or PlayStation lookup. Only the Switch lookup also takes
 * the Switch controller status. ControllerButton.NULL and unknown families get a zero-size
 * rectangle at the origin instead.
 */
using Microsoft.Xna.Framework;
using GalvoVio;
using GalvoVio.Input.Switch;
using TRC_Helper.ControllerUI;

namespace TRC_Helper {
	public class ControllerButtonData {
		public static Rectangle GetControllerIcon(ControllerType controllertype, bool IsPressed, ControllerButton Button,
												  ButtonStyle buttonstyle, SwitchControllerStatus switchcontrollerstatus) {
			if (Button != ControllerButton.NULL) {
				return controllertype switch {
					ControllerType.Switch => ControllerUI.ButtonData.Switch_ButtonData.GetSwitchButtonRect(IsPressed, Button, buttonstyle, switchcontrollerstatus),
					ControllerType.Xbox => ControllerUI.ButtonData.Xbox_ButtonData.GetXboxButtonRect(IsPressed, Button, buttonstyle),
					ControllerType.PS => ControllerUI.ButtonData.PS_ButtonData.GetPSButtonRect(IsPressed, Button, buttonstyle),
					_ => new Rectangle(0, 0, 0, 0),
				};			
			}
			return new Rectangle(0, 0, 0, 0);
		}
	}
}
