/*
 * Checks that a saved SocialManagerMain, written with either a BinaryWriter or the engine's
 * Writer, loads into a new manager with the same accounts, friends, pending connection and clan.
 * GameWithAccountsAndParties builds the filled-in manager. Accounts and Parties turn a user into
 * ordered string lists, so one list equality compares every field and its order. Both managers are
 * built with the same arguments, and the save stream is rewound before loading. The test also
 * checks that the load reads the whole stream.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BrasaVel;
using BrasaVel.Friends;
using BrasaVel.User;
using GalvoVio;
using GalvoVio.Localization;
using Microsoft.Xna.Framework;
using Spring.Comms;
using TRC_Helper;
using Xunit;

namespace Tests.Social
{
    /// <summary>
    /// SocialManagerMain keeps its flags and managers in statics, so every test that creates one
    /// runs in this collection.
    /// </summary>
    [Collection("SocialManager")]
    public class SocialManagerSaveLoadTests
    {
        /// <summary>
        /// The same type is used to build both managers and to validate the game account, so the
        /// saved data and the loading manager agree.
        /// </summary>
        const SocialType GameSocial = SocialType.PrisonPlanet_UID;

        /// <summary>
        /// A game's manager whose player holds the game's own account, a server account, a
        /// Facebook account, one friend, a Facebook friend waiting for the server (kept without an
        /// access token), and a clan that player leads with the friend in it. The game's TRC helper
        /// is started first, as a game does: the Facebook friend's lookup, whose answer a later tick
        /// applies, shows its notice there.
        /// </summary>
        internal static SocialManagerMain GameWithAccountsAndParties()
        {
            TRC_Main.InitializeTRC_Helper(new Rectangle(0, 0, 1, 1), Language.English);
            SocialManagerMain manager = new SocialManagerMain(true, GameSocial, false, "save", true);
            UserData user = manager.GetUser();
            // Gives the user its game account before the other accounts are added. After the load,
            // that account's UID is checked to be non-empty.
            VallidateSocialUser.VallidateAccountsForSpringUser(user, GameSocial);
            user.AddSocialType(SocialType.PIX, "Ann", "pix-ann", "token-ann", true);
            user.AddSocialType(SocialType.Facebook, "Ann F", "fb-ann", "token-fb");
            user.AddFriend(new List<SocialPair> { new SocialPair(SocialType.PIX, "pix-bob", "Bob") }, PartyType.Friends, false);
            user.AddFriend(new List<SocialPair> { new SocialPair(SocialType.Facebook, "fb-cat", "Cat") }, PartyType.Friends, false);
            user.Partylists.SetClanDescription("Wolves", "clan-7", PartyType.Clan);
            // Ann is the leader and Bob a member. The load test expects "leaders pix-ann members
            // pix-bob" with a limit of 5 for this clan.
            user.Partylists.AddUserToParty("pix-ann", user.connectedPlayers, PartyType.Clan, PartyUserRole.Leader, true);
            user.Partylists.AddUserToParty("pix-bob", user.connectedPlayers, PartyType.Clan, PartyUserRole.Member);
            return manager;
        }

        /// <summary>
        /// Builds one string per social pair: the type as a number, the UID, the name, the token
        /// and the registration flag. The primary display name is added last, so any lost token or
        /// flag changes the list.
        /// </summary>
        static List<string> Accounts(UserData user)
        {
            List<string> accounts = user.socialpaircontainer.GetAllAvaialbleSocialPairs()
                .Select(pair => (int)pair.GetThisSocialtype() + " " + pair.UID + " " + pair.GetDisplayName() + " " + pair.GetAccessToken() + " " + pair.RegisteredWithServer)
                .ToList();
            accounts.Add("primary name " + user.socialpaircontainer.PrimaryDisplayName);
            return accounts;
        }

        /// <summary>
        /// For Friends and then Clan, records the member UIDs, the clan descriptor, the role, the
        /// leaders, the members and the limit. It then adds each connected player's pairs. The
        /// found flag from GetThisParty is ignored.
        /// </summary>
        static List<string> Parties(UserData user)
        {
            List<string> parties = new List<string>();
            foreach (PartyType type in new[] { PartyType.Friends, PartyType.Clan })
            {
                bool found;
                PartyList party = user.Partylists.GetThisParty(type, out found);
                ClanDescriptor clan = party.GetClanDescriptor();
                parties.Add((int)type + ": " + string.Join(",", party.partypeople.Select(person => person.SelvanexUID))
                    + " clan " + clan.ClanName + " " + clan.ClanID + " role " + (int)clan.playerrole
                    + " leaders " + string.Join(",", clan.PixUIDS_OfLeaders) + " members " + string.Join(",", clan.PixUIDS_OfMembers)
                    + " limit " + party.GetPeopleLimitForThisParty());
            }
            foreach (ConnectedPlayer friend in user.connectedPlayers.connectedplayers)
            {
                parties.Add("friend " + string.Join(",", friend.socialdata.GetAllAvaialbleSocialPairs().Select(pair => pair.UID + " " + pair.GetDisplayName())));
            }
            return parties;
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void SavedManagerLoadsIntoANewOneWithTheSameAccountsAndParties(bool binary)
        {
            // The binary flag picks BinaryWriter with BinaryReader, or Writer with Reader. The
            // same memory stream carries the data both ways.
            SocialManagerMain saved = GameWithAccountsAndParties();
            MemoryStream save = new MemoryStream();
            if (binary)
            {
                saved.SaveSocialManager(new BinaryWriter(save));
            }
            else
            {
                saved.SaveSocialManager(new Writer(save));
            }

            // The stream is rewound so the load reads from the first byte that the save wrote.
            save.Position = 0;
            SocialManagerMain loaded = new SocialManagerMain(true, GameSocial, false, "save", true);
            if (binary)
            {
                loaded.LoadSocialManager(new BinaryReader(save), false);
            }
            else
            {
                loaded.LoadSocialManager(new Reader(save), false);
            }

            // The position equals the length, so the load read everything that was written and
            // left nothing unread.
            Assert.Equal(save.Length, save.Position);
            bool hasGameAccount;
            Assert.NotEmpty(loaded.GetUser().GetThisSocialPair(GameSocial, out hasGameAccount).UID);
            Assert.Equal(Accounts(saved.GetUser()), Accounts(loaded.GetUser()));
            Assert.Equal(Parties(saved.GetUser()), Parties(loaded.GetUser()));
            Assert.Contains("friend pix-bob Bob", Parties(loaded.GetUser()));
            // Cat's pending entry is found by its original Facebook type and UID and removed from
            // the list. Her kept display name shows that pending connections survive the save.
            PendingConnection waiting = loaded.GetUser().connectionswaitingtoBeAdded.GetThisUserAndRemoveThemFromPendingList(new BrasaVel.ServerQuery.Friend.GetPixIDFromSubaccountResponse { OriginalSocialType = SocialType.Facebook, OriginalUID = "fb-cat" });
            Assert.Equal("Cat", waiting.LocalSocialPair.GetDisplayName());
            // The clan line is traced from the setup. Both members are in order, followed by
            // Wolves, clan-7, the Leader role, pix-ann as leader, pix-bob as member and a limit of
            // 5.
            Assert.Contains((int)PartyType.Clan + ": pix-ann,pix-bob clan Wolves clan-7 role " + (int)PartyUserRole.Leader + " leaders pix-ann members pix-bob limit 5", Parties(loaded.GetUser()));
        }
    }
}
