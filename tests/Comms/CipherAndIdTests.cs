/*
 * Tests shared client helpers without a server: the cipher's round trip and its failure under
 * another key, then the prefixes that tag social ids and party ids, then that those prefixes
 * ignore the current culture's casing rules, and last how an event's fields are read from a flat
 * array of strings. Each test calls only static helpers, so none depends on another's state; only
 * the culture test changes anything global, and it puts it back.
 */
using System.Security.Cryptography;
using System.Text;
using Spring.Comms;
using Spring.Comms.Core.GameEvents;
using Spring.Comms.Utils;
using Xunit;

namespace Tests.Comms
{
    public class CipherAndIdTests
    {
        [Fact]
        public void Cipher_RoundTrips_AndAnotherKeyDoesNotReadIt()
        {
            // The key array starts null and GetRijndaelManaged fills it through ref; the same
            // array then goes with the cipher to every Encrypt and Decrypt of that key.
            byte[] key = null;
            RijndaelManaged cipher = StringCipher.GetRijndaelManaged("session key", ref key);
            // Longer than one cipher block, so the round trip covers more than a single block and
            // its padding.
            byte[] plain = Encoding.UTF8.GetBytes("a request of some length, more than one block");

            byte[] sealedBytes = StringCipher.Encrypt(plain, cipher, ref key);
            Assert.Equal(plain, StringCipher.Decrypt(sealedBytes, cipher, ref key));
            // A fresh IV each time: the same message never looks the same twice.
            Assert.NotEqual(sealedBytes, StringCipher.Encrypt(plain, cipher, ref key));

            byte[] otherKey = null;
            // A second cipher from another key string, with its own key array.
            RijndaelManaged other = StringCipher.GetRijndaelManaged("another key", ref otherKey);
            try
            {
                // A wrong key either fails on padding, caught below, or yields other bytes; the
                // test accepts both, but never the original text.
                Assert.NotEqual(plain, StringCipher.Decrypt(sealedBytes, other, ref otherKey));
            }
            catch (CryptographicException)
            {
                // Bad padding: the usual outcome.
            }
        }

        [Fact]
        public void SocialIds_ArePrefixedStrippedAndTyped_UnderEveryAlias()
        {
            Assert.Equal("FAC|123", SocialTypes.PrependReturn(SocialType.Facebook, "123"));
            // An id that already carries its prefix is returned as it is, not prefixed twice; both
            // enum names used here give the same prefix.
            Assert.Equal("FAC|123", SocialTypes.PrependReturn(SocialType.FACEBOOK, "FAC|123"));
            // The player's own id, stored under Selvanex, is prefixed under the names 006 uses.
            Assert.Equal("PIX|abc", SocialTypes.PrependReturn(SocialType.Channel, "abc"));
            Assert.Equal("PIX|abc", SocialTypes.PrependReturn(SocialType.PLAYER, "abc"));
            Assert.Equal("DND|123", SocialTypes.PrependReturn(SocialType.TinyDecksAndDungeons, "123"));
            // A null id yields an empty string, not a bare prefix.
            Assert.Equal("", SocialTypes.PrependReturn(SocialType.Selvanex, null));

            Assert.Equal("123", SocialTypes.StripPrepend("DND|123"));
            // StripPrepend returns an id without a prefix unchanged, and null as an empty string.
            Assert.Equal("123", SocialTypes.StripPrepend("123"));
            Assert.Equal("", SocialTypes.StripPrepend(null));
            // Steam has no code: its id gets a bare "|" and keeps every digit.
            Assert.Equal("76561198", SocialTypes.StripPrepend(SocialTypes.PrependReturn(SocialType.Steam, "76561198")));

            Assert.Equal(SocialType.PIX, SocialTypes.GetSocialTypeFromID("PIX|abc"));
            Assert.Equal(SocialType.GooglePlayGames, SocialTypes.GetSocialTypeFromID("GOG|g1"));
            Assert.Equal(SocialType.PIXIDFRIENDCODE, SocialTypes.GetSocialTypeFromID("FCO|code"));
            Assert.Equal(SocialType.TDD1_UID, SocialTypes.GetSocialTypeFromID("TD1|x"));
            // An unknown three-letter prefix still reads as the Game type, while an id with no bar
            // at all reads as None.
            Assert.Equal(SocialType.Game, SocialTypes.GetSocialTypeFromID("XYZ|x"));
            Assert.Equal(SocialType.None, SocialTypes.GetSocialTypeFromID("plain"));
        }

        [Fact]
        public void PartyIds_ArePrefixedStrippedAndTyped()
        {
            Assert.Equal("PDIF|1", PartyTypes.PrependReturn(PartyType.Type_FishingWorldGuild, "1"));
            // As with social ids, a party id that already carries its prefix is not prefixed
            // again.
            Assert.Equal("PFRL|1", PartyTypes.PrependReturn(PartyType.FRIENDS, "PFRL|1"));
            Assert.Equal("1", PartyTypes.StripPrepend("PTDD|1"));
            // The DND clan has no party code: its id gets a bare "|" and keeps every digit.
            Assert.Equal("123", PartyTypes.StripPrepend(PartyTypes.PrependReturn(PartyType.DND_Clan, "123")));

            Assert.Equal(PartyType.FriendsList, PartyTypes.GetPartyTypeFromUID("PFRL|x"));
            Assert.Equal(PartyType.TDD2_Clan, PartyTypes.GetPartyTypeFromUID("PTDD|x"));
            // A social-style prefix is not a party prefix: "DIF|" without the leading P reads as
            // None.
            Assert.Equal(PartyType.None, PartyTypes.GetPartyTypeFromUID("DIF|x"));

            // A game's theme names its clan, and the clan names its game back.
            Assert.Equal(PartyType.TDD2_Clan, PartyTypes.SocialTypeToParty(SocialType.TDDLK));
            // Dif goes to its clan and back to DIF_UID, not to Dif itself, so the two maps are not
            // inverses member by member.
            Assert.Equal(SocialType.DIF_UID, SocialTypes.PartyTypeToSocial(PartyTypes.SocialTypeToParty(SocialType.Dif)));
        }

        [Fact]
        public void IdPrefixes_AreTheSameUnderATurkishCulture()
        {
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("tr-TR");
            try
            {
                Assert.Equal("PIX|abc", SocialTypes.PrependReturn(SocialType.PIX, "abc"));
                Assert.Equal(SocialType.PIX, SocialTypes.GetSocialTypeFromID(SocialTypes.PrependReturn(SocialType.PIX, "abc")));
                Assert.Equal("PDIF|1", PartyTypes.PrependReturn(PartyType.DIF_Clan, "1"));
            }
            finally
            {
                // CurrentCulture belongs to the running thread, so it is restored for whatever
                // test runs on this thread next.
                System.Globalization.CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void EventMeta_IsReadInTheSaveOrder()
        {
            // Four groups of six strings come first, each year, month, day, hour, minute, second;
            // the first is the reveal time and the fourth the expiry, the middle two are read but
            // not checked here.
            string[] seme =
            {
                "2030", "1", "2", "3", "4", "5",  "2030", "1", "3", "0", "0", "0",
                "2030", "1", "10", "0", "0", "0",  "2030", "2", "1", "0", "0", "0",
                "3", "0", "1", "7", "0", "0", "1", "0", "2", "5000",
                "EV1", "Spring Cup", "Score high", "True", "gold", "silver", "{}", "False"
            };

            // Reads the array by position, so the order of the strings is the order the fields are
            // read in.
            EventBase eventbase = EventBase.GetEventBaseFromStringArr(seme);

            Assert.Equal(new System.DateTime(2030, 1, 2, 3, 4, 5), eventbase.revealeventtime);
            Assert.Equal(new System.DateTime(2030, 2, 1), eventbase.eventexpiretime);
            // The fifth group begins with the entry tickets, and its fourth value is the secondary
            // time.
            Assert.Equal(3, eventbase.EntryTickets);
            Assert.Equal(7, eventbase.TimeSecondary);
            Assert.Equal(Ev_ScoreType.collecitvescore, eventbase.scoretype);
            Assert.Equal(PartyType.DIF_Clan, eventbase.eventclan);
            Assert.Equal(5000, eventbase.TGTScore);
            Assert.Equal("Spring Cup", eventbase.EventName);
            Assert.True(eventbase.IsAPersistentEvent);
            Assert.Equal("{}", eventbase.EventData);
            Assert.False(eventbase.Beta);
        }
    }
}
