/*
 * Looks up interface strings by StringID in per-language tables, building a table the first time
 * its language is asked for. getText reads the language from TRC_Main.language, builds that
 * language's table if it is missing, then indexes the table with the StringID's integer value.
 * Every table holds the same nine entries in the same order, so that order is the contract with
 * StringID.
 */
using Microsoft.Xna.Framework.Content;
using GalvoVio;
using GalvoVio.Localization;
using System;

namespace TRC_Helper.TextDB {
	class GetText {
		/// <summary>
		/// Each table stays null until getText first needs it.
		/// </summary>
		static string[] English;
		static string[] French;
		static string[] Japanese;
		static string[] Spanish;
		static string[] Russian;
		static string[] German;
		static string[] Italian;
		static string[] Chinese_Simplified;
		static string[] Chinese_Traditional;
	   
		internal static String getText(StringID stringID) {
			//Check that text is available Return
			if (TRC_Main.language == Language.Japanese && Japanese == null) {
				SetJapanese();
			} else if (TRC_Main.language == Language.Spanish && Spanish == null) {
				SetSpanish();
			} else if (TRC_Main.language == Language.French && French == null) {
				SetFrench();
			} else if (TRC_Main.language == Language.Russian && Russian == null) {
				SetRussian();
			} else if (TRC_Main.language == Language.German && German == null) {
				SetGerman();
			} else if (TRC_Main.language == Language.Italian && Italian == null) {
				SetItalian();
			} else if (TRC_Main.language == Language.Chinese_Simplified && Chinese_Simplified == null) {
				SetChinese_Simplified();
			} else if (TRC_Main.language == Language.Chinese_Traditional && Chinese_Traditional == null) {
				SetChinese_Traditional();
			} else if (English == null) {
				SetEnglish();
			}

			// Languages without a case here get a placeholder: StringID value 2 returns "String 2
			// NOT FOUND". For the other languages the StringID value must lie in 0 to 8, the range
			// of the nine-entry tables.
			switch (TRC_Main.language) {
				case Language.English:
					return English[(int)stringID];
				case Language.Japanese:
					return Japanese[(int)stringID];
				case Language.Russian:
					return Russian[(int)stringID];
				case Language.French:
					return French[(int)stringID];
				case Language.Spanish:
					return Spanish[(int)stringID];
				case Language.German:
					return German[(int)stringID];
				case Language.Italian:
					return Italian[(int)stringID];
				case Language.Chinese_Simplified:
					return Chinese_Simplified[(int)stringID];
				case Language.Chinese_Traditional:
					return Chinese_Traditional[(int)stringID];
				default:
					return "String " + (int)stringID + " NOT FOUND";
			}
		}

		/// <summary>
		/// Entry order is: 0 the disconnect heading; 1 the disconnect body, with a {0} slot for the
		/// controller number; 2 the quit button; 3 and 4 yes and no; 5 the account problem text; 6
		/// OK; 7 and 8 the update and cancel buttons. Every other Set method fills the same
		/// indexes.
		/// </summary>
		private static void SetEnglish() {
			English = new string[9];
			English[0] = "Controller Disconnected";
			// DisconnectedController fills {0} with string.Format, so every language's entry 1
			// must keep that placeholder.
			English[1] = "Controller {0} has been disconnected, reconnect controller to continue, or select quit game on any connected controller";
			English[2] = "Quit Game";
			English[3] = "Yes";
			English[4] = "No";
			English[5] = "Your Account has an issue please exit the game and retry later on. If this persists, try signing out of all secondary accounts before starting the game";
			English[6] = "OK";
			English[7] = "Update Now";
			English[8] = "Cancel";
		}

		private static void SetJapanese() {
			// Built on the first Japanese lookup. The body at index 1 keeps {0} for the controller
			// number.
			Japanese = new string[9];
			Japanese[0] = "コントローラーが接続されていません";
			Japanese[1] = "コントローラー {0} が接続されていません。~接続しなおすか、一度ゲームを終了してください。";
			Japanese[2] = "ゲームを終了";
			Japanese[3] = "はい";
			Japanese[4] = "いいえ";

			Japanese[5] = "Your Account has an issue please exit the game and retry later on. If this persists, try signing out of all secondary accounts before starting the game";
			Japanese[6] = "OK";
			Japanese[7] = "Update Now";
			Japanese[8] = "Cancel";
		}

		private static void SetRussian() {
			// Built on the first Russian lookup, with nine slots in the English order, so a
			// StringID reaches the same message in either table.
			Russian = new string[9];
			Russian[0] = "Контроллер отключен";
			Russian[1] = "Контроллер {0} был отключен. Присоедените контроллер для продолжения, или выберите игру на любом другом подключенном контроллере";
			Russian[2] = "Выйти из Игры";
			Russian[3] = "Да";
			Russian[4] = "Нет";

			Russian[5] = "Your Account has an issue please exit the game and retry later on. If this persists, try signing out of all secondary accounts before starting the game";
			Russian[6] = "OK";
			Russian[7] = "Update Now";
			Russian[8] = "Cancel";
		}

		private static void SetFrench() {
			// getText builds this table only when TRC_Main.language is French, and from then on it
			// stays cached in the static field.
			French = new string[9];
			French[0] = "Manette Déconnectée";
			French[1] = "La manette {0} a été déconnectée, reconnectez la manette pour continuer, ou sélectionnez quitter le jeu sur n'importe quelle manette connectée.";
			French[2] = "Quitter le Jeu";
			French[3] = "Oui";
			French[4] = "Non";

			French[5] = "Your Account has an issue please exit the game and retry later on. If this persists, try signing out of all secondary accounts before starting the game";
			French[6] = "OK";
			French[7] = "Update Now";
			French[8] = "Cancel";
		}

		private static void SetSpanish() {
			Spanish = new string[9];
			Spanish[0] = "Control de Juego Desconectado";
			// Entry 1 is joined from two literals, and its trailing space stays in the displayed
			// text.
			Spanish[1] = "El control de juego {0} ha sido desconectado, vuelve a conectarlo para continuar, o selecciona salir del juego en " +
			             "cualquier control de juego que esté conectado. ";
			Spanish[2] = "Salir del Juego";
			Spanish[3] = "Sí";
			Spanish[4] = "No";

			Spanish[5] = "Your Account has an issue please exit the game and retry later on. If this persists, try signing out of all secondary accounts before starting the game";
			Spanish[6] = "OK";
			Spanish[7] = "Update Now";
			Spanish[8] = "Cancel";
		}

		private static void SetGerman() {
			// German table with the same layout. Its long body has no breaks of its own and is
			// wrapped by MessageTextRender's paragraph width.
			German = new string[9];
			German[0] = "Controller nicht mehr angeschlossen";
			German[1] = "Controller {0} ist nicht mehr angeschlossen. Schließe den Controller wieder an, um weiterzumachen, oder wähle Spiel verlassen mit einem beliebigen angeschlossen Controller aus.";
			German[2] = "Spiel verlassen";
			German[3] = "Ja";
			German[4] = "Nein";
			
			German[5] = "Your Account has an issue please exit the game and retry later on. If this persists, try signing out of all secondary accounts before starting the game";
			German[6] = "OK";
			German[7] = "Update Now";
			German[8] = "Cancel";
		}

		private static void SetItalian() {
			// Italian table with the same nine slots. The quotes in entry 1 are ordinary
			// characters and pass through string.Format unchanged.
			Italian = new string[9];
			Italian[0] = "Controller disconnesso";
			Italian[1] = "Il controller {0} è stato disconnesso. Riconnettilo per continuare o seleziona “Esci dal gioco” da un controller qualsiasi connesso.";
			Italian[2] = "Esci dal gioco";
			Italian[3] = "Sì";
			Italian[4] = "No";
			
			Italian[5] = "Your Account has an issue please exit the game and retry later on. If this persists, try signing out of all secondary accounts before starting the game";
			Italian[6] = "OK";
			Italian[7] = "Update Now";
			Italian[8] = "Cancel";

		}

		private static void SetChinese_Simplified() {
			// Simplified Chinese table, with nine slots in the English order, filled on the first
			// Simplified Chinese lookup.
			Chinese_Simplified = new string[9];
			Chinese_Simplified[0] = "手柄中断连线";
			Chinese_Simplified[1] = "手柄 {0} 中断连线，若要继续，请重新连接手柄，或在任何连接的手柄按退出游戏";
			Chinese_Simplified[2] = "退出游戏";
			Chinese_Simplified[3] = "是";
			Chinese_Simplified[4] = "否";

			Chinese_Simplified[5] = "你的账户出现问题，请退出游戏再试。如果继续出现问题，请尝试在打开游戏前登出所有次级账户";
			Chinese_Simplified[6] = "确定";
			Chinese_Simplified[7] = "Update Now";
			Chinese_Simplified[8] = "Cancel";
		}

		private static void SetChinese_Traditional() {
			// Traditional Chinese table, with nine slots in the English order, filled on the first
			// Traditional Chinese lookup.
			Chinese_Traditional = new string[9];
			Chinese_Traditional[0] = "手柄中斷連線";
			Chinese_Traditional[1] = "手柄 {0} 中斷連線，若要繼續，請重新連接手柄，或在任何連接的手柄按退出遊戲";
			Chinese_Traditional[2] = "退出遊戲";
			Chinese_Traditional[3] = "是";
			Chinese_Traditional[4] = "否";

			Chinese_Traditional[5] = "你的賬戶出現問題，請退出遊戲再試。如果繼續出現問題，請嘗試在打開遊戲前登出所有次級賬戶";
			Chinese_Traditional[6] = "確定";
			Chinese_Traditional[7] = "Update Now";
			Chinese_Traditional[8] = "Cancel";

		}
	}
}
