/*
 * Holds three message behaviours, each built by MessageLogicController. The constructor fills the
 * shared Message_Renderer's text renderer and button list. The update method runs once per frame
 * with the pressed button index, which is negative when nothing was pressed; it clears
 * MessageIsActive and sets the static exit result when the message should close. The disconnect
 * message also closes by itself once the pad reconnects. The account-conflict message adds no
 * buttons and its update does nothing, so it never closes.
 */
using Microsoft.Xna.Framework.Input;
using GalvoVio;
using GalvoVio.Input;
using GalvoVio.Input.Switch;
using System.Collections.Generic;
using TRC_Helper.MessageRenderer.Buttons;
using TRC_Helper.TextDB;

namespace TRC_Helper.MessageRenderer.MesageControllers {
	class DisconnectedController {
		int PlayerWhoDisconnected;

		public DisconnectedController(int _PlayerWhoDisconnected, Message_Renderer messageRenderer, SpringFont gamefont) {
			PlayerWhoDisconnected = _PlayerWhoDisconnected;
			// The player index is zero-based but shown one-based, so player 0 reads as controller
			// 1 in the {0} slot.
			string BodyText = string.Format(GetText.getText(StringID.ControllerDisconnectBody), PlayerWhoDisconnected + 1);
			messageRenderer.textrenderer = new MessageTextRender(GetText.getText(StringID.ControllerDisconnectHeading), BodyText.ToUpper(), gamefont);

			List<string> ButtonStrings = new List<string>();
			ButtonStrings.Add(GetText.getText(StringID.QuitGame));
			messageRenderer.buttonmanager.AddButtons(ButtonStrings);

		}

		public void UpdateDisconnectedController(ref bool MessageIsActive, int ButtonPressed) {
			// Both checks run in this order, so if the pad reconnects on the same frame a button
			// is pressed, Quit overwrites Resume.
			if (GenericInput.GamePadStates[PlayerWhoDisconnected].IsConnected) {
				MessageIsActive = false;
				Message_Renderer.exitResult = ExitResult.Resume;
			}

			if (ButtonPressed > -1) {
				MessageIsActive = false;
				Message_Renderer.exitResult = ExitResult.Quit;
			}
		}
	}

	class AccountConflict {
		public AccountConflict(Message_Renderer messageRenderer, SpringFont gameFont) {
			string Heading = "ACCOUNT CONFLICT";
			string TextBody = "WE ARE TRYING TO RESOLVE AN ISSUE WITH YOUR ACCOUNT, THIS IS NORMALLY HANDLED AUTOMATICALLY. IN THIS CASE THERE IS AN ISSUE WITH OUR SERVER, PLEASE EXIT THE GAME AND TRY AGAIN LATER.~~IF THIS ISSUE PERSISTS PLEASE CONTACT US.";
			messageRenderer.textrenderer = new MessageTextRender(Heading, TextBody, gameFont);

			List<string> ButtonStrings = new List<string>();
			messageRenderer.buttonmanager.AddButtons(ButtonStrings);
		}

		public void UpdateAccountConflict(ref bool MessageIsActive, int buttonPressed) {

		}
	}

	class MessageBlock_ContinueBtn {
		public MessageBlock_ContinueBtn(Message_Renderer messageRenderer, SpringFont gamefont, string Txt, string Heading) {
			string TextBody = Txt;
			// Heading and body are uppercased here and again in MessageTextRender; the second pass
			// changes nothing.
			messageRenderer.textrenderer = new MessageTextRender(Heading.ToUpper(), TextBody.ToUpper(), gamefont);

			List<string> ButtonStrings = new List<string>();
			ButtonStrings.Add(GetText.getText(StringID.OK));
			messageRenderer.buttonmanager.AddButtons(ButtonStrings);
		}

		public void UpdateMessageBlock_ContinueBtn(ref bool MessageIsActive, int ButtonPressed) {
			if (ButtonPressed > -1) {
				MessageIsActive = false;
				Message_Renderer.exitResult = ExitResult.Resume;
			}
		}
	}

}
