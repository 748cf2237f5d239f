/*
 * Chooses and drives the behaviour for one message. The constructor builds the controller for the
 * given MessageType, which writes text and buttons into the renderer, and the per-frame update
 * forwards to that same controller. Because of this, both branch chains must list the same types.
 * UpdateYourGame needs no controller and is handled inline in both places. A type that neither
 * chain matches sets nothing up and never closes.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using GalvoVio;
using TRC_Helper.MessageRenderer.Buttons;
using TRC_Helper.MessageRenderer.MesageControllers;
using TRC_Helper.TextDB;

namespace TRC_Helper.MessageRenderer {
	class MessageLogicController {
		DisconnectedController diconnectionmanager;
		AccountConflict conflictMessage;
		MessageBlock_ContinueBtn messageblock;
		MessageType messagetype;

		/// <summary>
		/// PlayerDisconnected, MessageTextStringOne and Heading matter only for the types that read
		/// them. The -1 and empty-string defaults are what the plain and text activations pass for
		/// the values they don't use.
		/// </summary>
		public MessageLogicController(MessageType _messagetype, Message_Renderer messageRenderer, SpringFont gamefont, int PlayerDisconnected = -1, string MessageTextStringOne = "", string Heading = "") {
			messagetype = _messagetype;
			if (messagetype == MessageType.ControllerDisconnected) {
				diconnectionmanager = new DisconnectedController(PlayerDisconnected, messageRenderer, gamefont);
			} else if (messagetype == MessageType.AccountConflictMobile) {
				conflictMessage = new AccountConflict(messageRenderer, gamefont);
			} else if (messagetype == MessageType.TextBlockWithContinueButton) {
				messageblock = new MessageBlock_ContinueBtn(messageRenderer, gamefont, MessageTextStringOne, Heading);
			} else if (messagetype == MessageType.SaveVersionFromFuture) {
				// The caller's heading and body are replaced here with fixed English text, so an
				// alert of this type shows the same message whatever was passed.
				MessageTextStringOne = "This save is from a later version of the game, please check for updates, or wait for a new update for the game.";
				Heading = "Save Version Issue";
				messageblock = new MessageBlock_ContinueBtn(messageRenderer, gamefont, MessageTextStringOne, Heading);
			} else if (messagetype == MessageType.UpdateYourGame) {
				// The caller's heading and body, with Update Now and Cancel buttons.
				messageRenderer.textrenderer = new MessageTextRender(Heading, MessageTextStringOne, gamefont);
				messageRenderer.buttonmanager.AddButtons(new List<string> { GetText.getText(StringID.Update), GetText.getText(StringID.Cancel) });
			}
		}

		/// <summary>
		/// UpdateYourGame closes with Quit on Update Now, so the game can leave for the update,
		/// and with Resume on Cancel.
		/// </summary>
		public void UpdateMessageLogicController(ref bool MessageIsActive, int ButtonPressed) {
			if (messagetype == MessageType.ControllerDisconnected) {
				diconnectionmanager.UpdateDisconnectedController(ref MessageIsActive, ButtonPressed);
			} else if (messagetype == MessageType.AccountConflictMobile) {
				conflictMessage.UpdateAccountConflict(ref MessageIsActive, ButtonPressed);
			} else if (messagetype == MessageType.TextBlockWithContinueButton) {
				messageblock.UpdateMessageBlock_ContinueBtn(ref MessageIsActive, ButtonPressed);
			} else if (messagetype == MessageType.SaveVersionFromFuture) {
				messageblock.UpdateMessageBlock_ContinueBtn(ref MessageIsActive, ButtonPressed);
			} else if (messagetype == MessageType.UpdateYourGame && ButtonPressed > -1) {
				MessageIsActive = false;
				// Button 0 is the first string added in the constructor, Update Now, and any
				// higher index is Cancel.
				Message_Renderer.exitResult = ButtonPressed == 0 ? ExitResult.Quit : ExitResult.Resume;
			}
		}

	}
}
