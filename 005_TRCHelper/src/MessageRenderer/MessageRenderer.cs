/*
 * Shows one modal message at a time. An activate call clears the exit result, starts a background
 * fade, marks the renderer active, and builds a MessageLogicController that fills in the text and
 * buttons. Each frame the update advances the fade and the buttons, then lets the logic controller
 * decide whether to close. Drawing stacks the fade, the text and the buttons, and needs a prior
 * activation because the fade and text exist only after one.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GalvoVio;
using TRC_Helper.MessageRenderer.Buttons;
using TRC_Helper.TextDB;

namespace TRC_Helper.MessageRenderer {
	class MessageTextRender {
		GalvoVio.Text.ParagraphTeletext ParagraphBody;
		GalvoVio.Text.ParagraphTeletext ParagraphHeading;
		Vector2 HeadingLoc;
		Vector2 BodyLoc;

		public MessageTextRender(string Heading, string Body, SpringFont gamefont) {
			ParagraphHeading = new GalvoVio.Text.ParagraphTeletext(false);
			// The heading wraps at 600 and draws at four times the default size, 5.0. The body
			// wraps at 400 at twice the default, passed through GetTextScale, which gives 2.5 in
			// English and 3.75 in Japanese.
			ParagraphHeading.SetUpParagraph(gamefont, Heading.ToUpper(), 600, GameFlags.DefaultFontSize * 4, TextSettings.LineHeightMultiplier);
			ParagraphHeading.AutoCompleteParagraph();

			ParagraphBody = new GalvoVio.Text.ParagraphTeletext(false);
			ParagraphBody.SetUpParagraph(gamefont, Body.ToUpper(), 400, GameFlags.GetTextScale(GameFlags.DefaultFontSize * 2), TextSettings.LineHeightMultiplier);
			ParagraphBody.AutoCompleteParagraph();

			HeadingLoc = new Vector2(512, 100);
			BodyLoc = new Vector2(512, 230);
		}

		public void DrawMessageTextRender(SpringFont gamefont, SpriteBatch spritebatch) {
			ParagraphHeading.DrawParagraphTeletext(gamefont, spritebatch, HeadingLoc, true);
			ParagraphBody.DrawParagraphTeletext(gamefont, spritebatch, BodyLoc, true);
		}
	}

	public class Message_Renderer {
		GalvoVio.ScreenFade screenfade;
		public bool IsActive;
		MessageLogicController messagecontroller;

		internal ButtonManager buttonmanager;
		internal MessageTextRender textrenderer;

		public Message_Renderer() {
			buttonmanager = new ButtonManager();
		}

		public void ActivateMessageRenderer(MessageType messagetype, SpringFont gamefont) {			
			// exitResult is static, so all renderers share it. It is reset before each message so
			// that GetExitResult reads None until this message closes.
			exitResult = ExitResult.None;
			StartMessage();
			messagecontroller = new MessageLogicController(messagetype, this, gamefont);
		}

		public void ActivateMessageRenderer_ControllerDisconnect(MessageType messagetype, int PlayerThatDisconnected, SpringFont gamefont) {			
			exitResult = ExitResult.None;
			StartMessage();
			messagecontroller = new MessageLogicController(messagetype, this, gamefont, PlayerThatDisconnected);
		}

		public void ActivateMessageRenderer_TextBlock(MessageType messagetype, SpringFont gamefont, string Heading, string Body) {			
			exitResult = ExitResult.None;
			StartMessage();
			messagecontroller = new MessageLogicController(messagetype, this, gamefont, -1, Body, Heading);
		}

		void StartMessage() {
			screenfade = new ScreenFade(TRC_Main.WhitePixelRectangle, false);
			screenfade.SetAlpha(false, 0.2f, 0, 0.9f);
			IsActive = true;
		}

		public bool UpdateMessageRenderer(float DeltaTime) {
			if (IsActive) {
				screenfade.UpdateScreenFade(DeltaTime);
				int ButtonPressed = buttonmanager.UpdateTRCButton(DeltaTime);
				// The logic controller may clear IsActive through the ref, so the value returned
				// below is false on the frame the message closes.
				messagecontroller.UpdateMessageLogicController(ref IsActive, ButtonPressed);
			} else {
				return false;
			}			
			return IsActive;
		}

		public void DrawMessageRenderer(SpringFont gamefont, Texture2D SpriteSheet, SpriteBatch TopLayerSpriteBatch) {
			screenfade.DrawFade(TopLayerSpriteBatch, SpriteSheet);
			textrenderer.DrawMessageTextRender(gamefont, TopLayerSpriteBatch);
			buttonmanager.DrawTRCButton(SpriteSheet, TopLayerSpriteBatch, gamefont);
		}

		internal static ExitResult exitResult = ExitResult.None;
	}
}
