/*
 * Static front end for the helper. InitializeTRC_Helper must run before anything else; it creates
 * the message renderer, the busy-message manager and the notification manager. SetAssetsOnLoad
 * supplies the font that CreateAlert uses. Each frame UpdateTRCMain runs the active message, or
 * otherwise lets the busy check start one, then updates notifications. Drawing shows the message
 * first and the notifications above it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GalvoVio;
using GalvoVio.Localization;
using SEngine.Player;
using TRC_Helper.BusyMessages;
using TRC_Helper.MessageRenderer;
using TRC_Helper.MessageRenderer.Alert;
using TRC_Helper.Notifications;

namespace TRC_Helper {
	public class TRC_Main {
		internal static Message_Renderer messageRenderer;
		public static BusyMessageManager BusyCheck;
		internal static Language language;
		internal static Rectangle WhitePixelRectangle;
		static bool HasBeenInitialized;
		static SpringFont gamefontRef;
		public static NotificationManager notificationmanager;

		public static void InitializeTRC_Helper(Rectangle WhitePixelRect, Language language) {
			TRC_Main.language = language;
			WhitePixelRectangle = WhitePixelRect;
			BusyCheck = new BusyMessageManager();
			HasBeenInitialized = true;
			messageRenderer = new Message_Renderer();
			notificationmanager = new NotificationManager();
		}

		public static void SetAssetsOnLoad(SpringFont gamefont) {
			gamefontRef = gamefont;
		}

		public static void SetLanguage(Language _language) {
			language = _language;
		}

		public static void CreateAlert(AlertType alerttype, string Head = "", string Body = "") {
			AlertHandler.SetUpAlert(alerttype, messageRenderer, gamefontRef, Head, Body);
		}

		public static ExitResult GetExitResult() {
			return Message_Renderer.exitResult;
		}

		public static bool UpdateTRCMain(float DeltaTime, SpringFont gamefont, ref bool StateJustChanged, Player player) {
			// Before initialization nothing is updated and the game is never told to pause.
			if (HasBeenInitialized == false)
				return false;

			bool pauselogicupdate = false;
			if (messageRenderer.IsActive == true) {
				messageRenderer.UpdateMessageRenderer(DeltaTime);
				// While a message is up, the caller is told to pause its own logic.
				// StateJustChanged is set on the frame the message closes but is never cleared
				// here, so the caller must reset it.
				pauselogicupdate = true;
				if (messageRenderer.IsActive == false)
					StateJustChanged = true;
			} else {
				BusyCheck.UpdateBusyMessageManager(messageRenderer, gamefont);
			}

			notificationmanager.UpdateNotificationManager(DeltaTime, player, gamefont);

			return pauselogicupdate;
		}

		public static void DrawTRC_Main(SpringFont font, Texture2D SpriteSheet, SpriteBatch TopLayerSpriteBatch) {
			if (HasBeenInitialized == false)
				return;

			if (messageRenderer.IsActive == true) {
				messageRenderer.DrawMessageRenderer(font, SpriteSheet, TopLayerSpriteBatch);
			}
			notificationmanager.DrawNotificationManager(font, SpriteSheet, TopLayerSpriteBatch);
		}
	}
}
