/*
 * Maps social types to three-letter codes, builds table names and UID prefixes from them, and
 * reads a type back out of a prefixed UID. A prefix is the code upper-cased plus "|", for example
 * "DND|". PrependReturn adds it, StripPrepend and GetNonPrependedSocialUID remove it, and
 * GetSocialTypeFromID recognises it. Types without a code get the bare prefix "|", which
 * GetSocialTypeFromID reads back as Game. PartyTypeToSocial mirrors PartyTypes.SocialTypeToParty
 * for the three clan types.
 */
using System;
using System.Collections.Generic;

namespace Spring.Comms
{
    public class SocialTypes
    {
        /// <summary>
        /// Every nonempty code in GetSocialCode has three letters, so each such prefix, code plus
        /// "|", is four characters, matching this value.
        /// </summary>
        public static readonly int SOCIAL_PREPEND_LENGTH = 4;

        /// <summary>
        /// Takes the type as an integer and casts it directly, so an integer outside the enum
        /// simply gives an empty string. Only the DIF, TDD2 and DND types give a name, such as
        /// "dnd_savedata".
        /// </summary>
        public static string GetSaveTable(int socialType)
        {
            SocialType socialtype = (SocialType)socialType;

            string result = "";
            switch (socialtype)
            {
                case (Comms.SocialType.DIF_UID):
                case (Comms.SocialType.TDD2_UID):
                case (Comms.SocialType.DND_UID):
                    {
                        result = GetSocialCode(socialtype);

                        result += "_savedata";
                        break;
                    }
            }


            return result;
        }

        /// <summary>
        /// Only Selvanex and DND_UID have a pixbox table: "pix_pixbox" and "dnd_pixbox".
        /// </summary>
        public static string GetPixboxTable(SocialType socialtype)
        {
            string resultTable = "";

            if (socialtype == SocialType.Selvanex|| socialtype == SocialType.DND_UID)
            {
                resultTable = GetSocialCode(socialtype);

                resultTable += "_pixbox";
            }


            return resultTable;
        }

        /// <summary>
        /// Only DND_UID has a code table, "dnd_codes"; any other type gives an empty string.
        /// </summary>
        public static string GetCodeRedemptionTable(SocialType socialtype)
        {
            string resultTable = "";

            if (socialtype == SocialType.DND_UID)
            {
                resultTable = GetSocialCode(socialtype);

                resultTable += "_codes";
            }


            return resultTable;
        }

        /// <summary>
        /// Types without a case, such as None and Game, get an empty string, which makes
        /// GetPrependedSocial return just "|".
        /// </summary>
        public static string GetSocialCode(SocialType socialtype)
        {
            string result = "";

            switch (socialtype)
            {
                case (Comms.SocialType.Selvanex):
                    result = "pix";
                    break;
                case (Comms.SocialType.Facebook):
                    result = "fac";
                    break;
                case (Comms.SocialType.Vikings_UID):
                    result = "lvk";
                    break;
                case (Comms.SocialType.PhoneNumber):
                    result = "pho";
                    break;
                case (Comms.SocialType.GooglePlayServices):
                    result = "gog";
                    break;
                case (Comms.SocialType.IOS_GameCentre):
                    result = "ios";
                    break;
                case (Comms.SocialType.FriendCode):
                    result = "fco";
                    break;
                case (Comms.SocialType.CampaignClicker_UID):
                    result = "cac";
                    break;
                case (Comms.SocialType.DIF_UID):
                    result = "dif";
                    break;
                case (Comms.SocialType.Pix_FriendCode):
                    result = "pfc";
                    break;
                case (Comms.SocialType.TDD2_UID):
                    result = "tdd";
                    break;
                case (Comms.SocialType.TLE_UID):
                    result = "tle";
                    break;
                case (Comms.SocialType.TDD1_UID):
                    result = "td1";
                    break;
                case (Comms.SocialType.PrisonPlanet_UID):
                    result = "pip";
                    break;
                case (Comms.SocialType.PixoCities):
                    result = "pct";
                    break;
                case (Comms.SocialType.DND_UID):
                    result = "dnd";
                    break;
                case (Comms.SocialType.UHB_UID):
                    result = "uhb";
                    break;
            }

            return result;
        }

        /// <summary>
        /// For DND_UID this gives "DND|". ToUpperInvariant keeps the result independent of the
        /// device culture, so "td1" becomes "TD1|".
        /// </summary>
        public static string GetPrependedSocial(SocialType socialtype)
        {
            string prepend = GetSocialCode(socialtype);

            prepend = prepend.ToUpperInvariant();

            prepend += "|";

            return prepend;
        }

        /// <summary>
        /// Checks use Contains, not a start match, and the first hit in this order wins.
        /// "DND|PIX|1" gives the "PIX|" type because that test runs first, and "XYZ|1" falls
        /// through to Game. A UID with no "|" gives None, and a null UID throws.
        /// </summary>
        public static SocialType GetSocialTypeFromID(string inUID)
        {
            SocialType socialtype = SocialType.None;


            if (inUID.Contains("PIX|"))
            {
                socialtype = SocialType.Selvanex;
            }
            else if (inUID.Contains("FAC|"))
            {
                socialtype = SocialType.Facebook;
            }
            else if (inUID.Contains("LVK|"))
            {
                socialtype = SocialType.Vikings_UID;
            }
            else if (inUID.Contains("PHO|"))
            {
                socialtype = SocialType.PhoneNumber;
            }
            else if (inUID.Contains("GOG|"))
            {
                socialtype = SocialType.GooglePlayServices;
            }
            else if (inUID.Contains("IOS|"))
            {
                socialtype = SocialType.IOS_GameCentre;
            }
            else if (inUID.Contains("FCO|"))
            {
                socialtype = SocialType.FriendCode;
            }
            else if (inUID.Contains("CAC|"))
            {
                socialtype = SocialType.CampaignClicker_UID;
            }
            else if (inUID.Contains("DIF|"))
            {
                socialtype = SocialType.DIF_UID;
            }
            else if (inUID.Contains("TDD|"))
            {
                socialtype = SocialType.TDD2_UID;
            }
            else if (inUID.Contains("PFC|"))
            {
                socialtype = SocialType.Pix_FriendCode;
            }
            else if (inUID.Contains("TLE|"))
            {
                socialtype = SocialType.TLE_UID;
            }
            else if (inUID.Contains("TD1|"))
            {
                socialtype = SocialType.TDD1_UID;
            }
            else if (inUID.Contains("PIP|"))
            {
                socialtype = SocialType.PrisonPlanet_UID;
            }
            else if (inUID.Contains("PCT|"))
            {
                socialtype = SocialType.PixoCities;
            }
            else if (inUID.Contains("DND|"))
            {
                socialtype = SocialType.DND_UID;
            }
            else if (inUID.Contains("UHB|"))
            {
                socialtype = SocialType.UHB_UID;
            }
            else if (inUID.Contains("|"))
            {
                socialtype = SocialType.Game;
            }


            return socialtype;
        }

        /// <summary>
        /// FriendsList and None both map to None, so a round trip only works for the three clan
        /// types.
        /// </summary>
        public static SocialType PartyTypeToSocial(PartyType partytype)
        {
            switch (partytype)
            {
                case (PartyType.DIF_Clan):
                    return SocialType.DIF_UID;
                case (PartyType.TDD2_Clan):
                    return SocialType.TDD2_UID;
                case (PartyType.DND_Clan):
                    return SocialType.DND_UID;
                default:
                    return SocialType.None;
            }
        }

        public static string PrependReturn(SocialType socialType, string inID)
        {
            string prepend = GetPrependedSocial(socialType);

            var resultID = inID;

            if (string.IsNullOrEmpty(resultID))
            {
                return "";
            }

            // Null or empty input has already given an empty string. Example: DND_UID and "123"
            // give "DND|123", and "DND|123" is returned as is. "x DND|123" gets a second prefix,
            // because the prefix is only accepted at index 0.
            if (inID.IndexOf(prepend)!=0)
            {
                resultID = prepend + inID;
            }

            return resultID;


        }

        /// <summary>
        /// Drops everything up to and including the first "|", the three-letter code plus "|" or a
        /// bare "|" for a type with no code: "DND|123" and "|123" become "123". Null gives "", and
        /// an empty string is returned as is.
        /// </summary>
        public static string StripPrepend(string inID)
        {
            if(inID == null)
            {
                return "";
            }
            var stripped = inID;
            if (inID.Contains("|"))
            {
                stripped = stripped.Remove(0, inID.IndexOf("|") + 1);
            }

            return stripped;
        }

        /// <summary>
        /// Removes only the prefix of the given type. (DND_UID, "DND|123") gives "123", while
        /// (DND_UID, "PIX|123") is returned unchanged, unlike StripPrepend, which drops any prefix.
        /// A null UID throws.
        /// </summary>
        public static string GetNonPrependedSocialUID(SocialType socialtype, string prependedSocialUID)
        {
            string socialCode = GetPrependedSocial(socialtype);

            if (prependedSocialUID.StartsWith(socialCode))
            {
                return prependedSocialUID.Substring(socialCode.Length);
            }
            else
            {
                return prependedSocialUID;
            }
        }
    }
}
