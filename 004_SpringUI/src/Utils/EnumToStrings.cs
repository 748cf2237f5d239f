/*
 * Turns party types, party roles and clan sub-page states into display labels. Some labels come
 * from TextDB by StringID and follow the localised text, while others are fixed English strings.
 * Each switch has a fallback for values it does not list.
 */
using Spring.UI.Localization;

namespace Spring.UI.Utils
{
	public class EnumToStrings
	{
		/// <summary>
		/// Only the friends list is localised, and unlisted party types read "Unknown Clan".
		/// </summary>
		public static string PartyTypeToString (Spring.Comms.PartyType partyType)
		{
			switch (partyType) {
			case Spring.Comms.PartyType.Friends:
				return TextDB.GetText (StringID.FriendsList);

			case Spring.Comms.PartyType.Type_FishingWorldGuild:
				return "Fishing Guild";

			case Spring.Comms.PartyType.Type_DungeonsAndDecksGuild:
				return "Dungeon Guild";

			case Spring.Comms.PartyType.Type_DecksAndDungeonGuild:
				return "Decks & Dungeon Guild";

			default:
				return "Unknown Clan";
			}
		}

		/// <summary>
		/// Admin is fixed English, between two localised roles.
		/// </summary>
		public static string PartyRoleToString (Spring.Comms.PartyUserRole partyUserRole)
		{
			switch (partyUserRole) {
			case Spring.Comms.PartyUserRole.Member:
				return TextDB.GetText (StringID.MemberRole);

			case Spring.Comms.PartyUserRole.Admin:
				return "Admin";

			case Spring.Comms.PartyUserRole.Leader:
				return TextDB.GetText (StringID.LeaderRole);

			default:
				return "Unknown Role";
			}
		}

		/// <summary>
		/// VIEW_REQUESTS is fixed English, and any other state gives the literal text "NULL", not a
		/// null reference.
		/// </summary>
		public static string GetClanSubPageToString (Spring.UI.Panel.SubPanel.Clan.ClanPageState state)
		{
			switch(state)
			{
			case Panel.SubPanel.Clan.ClanPageState.CREATE_CLAN:
				return TextDB.GetText(Localization.StringID.CreateClanButton);
			case Panel.SubPanel.Clan.ClanPageState.FIND_CLAN:
				return TextDB.GetText(Localization.StringID.FindClanByID);
			case Panel.SubPanel.Clan.ClanPageState.VIEW_CLAN:
				return TextDB.GetText(Localization.StringID.ViewMyClanButton);
			case Panel.SubPanel.Clan.ClanPageState.VIEW_REQUESTS:
				return "Pending Requests";
			default:
				return "NULL";
			}
		}
	}
}
