using System.Collections.Generic;
using GalvoVio.Localization;

namespace Spring.UI.Localization
{
	/// <summary>
	/// The overlay's texts by StringID, in the language SpringUI_Main.SetLanguage sets. Only the
	/// English table is in this source, so a language without a table reads English.
	/// </summary>
	internal class TextDB
	{
		static Language CurrentLanguage = Language.English;

		/// <summary>
		/// In StringID order. DownloadToLink and SuccessfulLink take the game's name as {0}.
		/// </summary>
		static readonly string[] English = new string[]
		{
			"Cancel",
			"Remove",
			"Friends",
			"Friends List",
			"Type in your friend's code, then press Done to add them.",
			"You need to be signed in to see your friends.",
			"You need to be signed in to add friends.",
			"Waiting for the server...",
			"Sign In",
			"Waiting",
			"Visit Store",
			"Link a Game",
			"Game Linked!",
			"Like our page on Facebook to unlock a reward.",
			"Thank you for liking our page! Your reward is unlocked.",
			"Download {0} and sign in there to link it to this game.",
			"{0} is linked to this game.",
			"Member",
			"Leader",
			"Create Clan",
			"Find Clan By ID",
			"View My Clan",
			"Please use the touch screen",
		};

		static readonly Dictionary<Language, string[]> Tables = new Dictionary<Language, string[]>
		{
			{ Language.English, English },
		};

		internal static void SetLanguage(Language language)
		{
			CurrentLanguage = language;
		}

		internal static string GetText(StringID id)
		{
			string[] table;
			if (!Tables.TryGetValue(CurrentLanguage, out table))
			{
				table = English;
			}
			return table[(int)id];
		}
	}
}
