/*
 * Converts between party types, the social types they map to, and the string forms of party UIDs.
 * A UID prefix is the party code upper-cased plus "|", so the friends list uses "PFRL|".
 * PrependReturn adds the prefix, StripPrepend removes it and GetPartyTypeFromUID reads it back.
 * DND_Clan has a table prefix but no party code, so its UIDs carry a bare "|" and are read back as
 * None.
 */
using System;
using System.Collections.Generic;

namespace Spring.Comms
{
    public class PartyTypes
    {
        /// <summary>
        /// Only DND_Clan gives a table prefix, "dnd"; every other type gives an empty string.
        /// </summary>
        public static string GetTablePrepend(PartyType partytype)
        {
            switch (partytype)
            {
                case PartyType.None:
                case PartyType.FriendsList:
                    return "";
                case (PartyType.DND_Clan):
                    return "dnd";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Tests with Contains, not a start match, in the order PFRL, PDIF, PTDD, so the first of
        /// these codes in that order that appears anywhere in the UID wins. No match gives None,
        /// and a null UID throws.
        /// </summary>
        public static PartyType GetPartyTypeFromUID(string inUID)
        {
            var partyType = PartyType.None;

            if (inUID.Contains("PFRL|"))
            {
                partyType = PartyType.FriendsList;
            }
            else if (inUID.Contains("PDIF|"))
            {
                partyType = PartyType.DIF_Clan;
            }
            else if (inUID.Contains("PTDD|"))
            {
                partyType = PartyType.TDD2_Clan;
            }

            return partyType;
        }

        public static PartyType SocialTypeToParty(SocialType socialtype)
        {
            switch (socialtype)
            {
                case (SocialType.DIF_UID):
                    return PartyType.DIF_Clan;
                case (SocialType.TDD2_UID):
                    return PartyType.TDD2_Clan;
                case (SocialType.DND_UID):
                    return PartyType.DND_Clan;
                default:
                    return PartyType.None;
            }
        }

        public static string PrependReturn(PartyType type, string inUID)
        {
            var prependCode = GetPrependedParty(type);

            var outUID = inUID;

            // Null or empty input gives an empty string before any prefix test.
            if (string.IsNullOrEmpty(outUID))
            {
                return "";
            }

            // Example: DIF_Clan and "123" give "PDIF|123", while "PDIF|123" is returned unchanged
            // because the prefix already sits at index 0.
            if (inUID.IndexOf(prependCode) != 0)
            {
                outUID = prependCode + inUID;
            }

            return outUID;


        }

        /// <summary>
        /// Types without a case here, including None and DND_Clan, get an empty code.
        /// </summary>
        public static string GetPartyCode(PartyType partytype)
        {
            string partyCode = "";

            switch (partytype)
            {
               case (PartyType.FriendsList):
                    partyCode = "pfrl";
                    break;
               case (PartyType.DIF_Clan):
                    partyCode = "pdif";
                    break;
               case (PartyType.TDD2_Clan):
                    partyCode = "ptdd";
                    break;
            }

            return partyCode;
        }

        private static string GetPrependedParty(PartyType type)
        {
            var prepend = GetPartyCode(type);

            prepend = prepend.ToUpperInvariant();

            prepend += "|";

            return prepend;
        }

        /// <summary>
        /// Drops everything up to and including the first "|", the four-letter code plus "|" or a
        /// bare "|" for a type with no code: "PDIF|123" and "|123" become "123".
        /// </summary>
        public static string StripPrepend(string inUID)
        {
            // A null UID also gives an empty string. Only the first "|" is removed, so "PDIF|A|B"
            // becomes "A|B".
            if (string.IsNullOrEmpty(inUID))
            {
                return "";
            }
            var outString = inUID;

            if (inUID.Contains("|"))
            {
                outString = outString.Remove(0, inUID.IndexOf("|") + 1);
            }

            return outString;
        }

        /// <summary>
        /// Every type named in the switch gives 10; only a value not named there reaches the 4.
        /// </summary>
        public static int GetDefaultPartyLimit(PartyType type)
        {
            switch (type)
            {
                case (PartyType.None):
                    return 10;
                case (PartyType.DIF_Clan):
                case (PartyType.TDD2_Clan):
                case (PartyType.DND_Clan):
                case (PartyType.FriendsList):
                    return 10;
            }

            return 4;
        }
    }
}
