using System.Linq;
using BrasaVel;
using BrasaVel.Friends;
using BrasaVel.PixBox;
using BrasaVel.PixBox.Messages;
using GalvoVio.Localization;
using Microsoft.Xna.Framework;
using Spring.Comms;
using Spring.DataBinding.Data;
using Tests.Server;
using TRC_Helper;
using Xunit;

namespace Tests.Social
{
    /// <summary>
    /// PixBox messages between two players on the stand-in server: the sender's pending message
    /// goes out on its ticks, the receiver's PixBoxManager polls the inbox and PixMessages applies
    /// what comes in. Players are made and ticked as in AccountsTests, with PixBox on and the
    /// game's TRC helper started (it shows each message's toast).
    /// </summary>
    [Collection("SocialManager")]
    public class MessagesTests
    {
        /// <summary>
        /// A named player with a server account. A desktop game's platform is Steam, whose social is
        /// updated each tick, which sends the pending messages. The inbox poll, every 300 s in a
        /// game, runs every second here (the manager's own interval, reset by each new manager).
        /// </summary>
        static SocialManagerMain NewPlayer(string name)
        {
            TRC_Main.InitializeTRC_Helper(new Rectangle(0, 0, 1, 1), Language.English);
            SocialManagerMain game = new SocialManagerMain(true, AccountsTests.GameSocial, true, "save", true);
            PixBoxManager.SecondsBetweenPollingInbox = 1;
            game.InitializeSteam();
            game.GetUser().SetNewDisplayName(name, true);
            VallidateSocialUser.VallidateAccountsForSpringUser(game.GetUser(), AccountsTests.GameSocial);
            AccountsTests.TickUntilIdle(game);
            return game;
        }

        /// <summary>
        /// Ticks the sender until its pending messages have reached the server.
        /// </summary>
        static void Send(SocialManagerMain sender)
        {
            AccountsTests.TickUntil(sender, () => sender.GetUser().pendingsandablemessages.GetTotalMessagesWaitingToSend() == 0 && AccountsTests.QueueIsIdle());
        }

        static ConnectedPlayer Friend(SocialManagerMain game, SocialManagerMain friend)
        {
            bool has;
            PartyList friends = game.GetUser().Partylists.GetThisParty(PartyType.Friends, out has);
            if (!has || !friends.partypeople.Any(x => x.SelvanexUID == AccountsTests.PixID(friend)))
            {
                return null;
            }
            return game.GetUser().connectedPlayers.GetConnectedPlayerByID(SocialType.PIX, AccountsTests.PixID(friend), out has);
        }

        /// <summary>
        /// Ann and Bob, then Ann adds Bob by his friend code: her friend request is in Bob's inbox,
        /// and his next poll puts Ann on his friends list.
        /// </summary>
        static void Friends(out SocialManagerMain ann, out SocialManagerMain bob)
        {
            SocialManagerMain sender = NewPlayer("Ann"), receiver = NewPlayer("Bob");
            bool has;
            sender.GetUser().AddUserFromFriendCode(receiver.GetUser().GetThisSocialPair(SocialType.FriendCode, out has).UID);
            AccountsTests.TickUntilIdle(sender);
            Send(sender);
            AccountsTests.TickUntil(receiver, () => Friend(receiver, sender) != null && AccountsTests.QueueIsIdle());
            ann = sender;
            bob = receiver;
        }

        /// <summary>
        /// Replaces the player's friends list with the server's.
        /// </summary>
        static void FetchFriends(SocialManagerMain game)
        {
            game.GetUser().GetFriendsListFromServer();
            AccountsTests.TickUntil(game, AccountsTests.QueueIsIdle);
        }

        [Fact]
        public void FriendRequestReachesTheOtherPlayerOnTheirNextPollAndPutsTheSenderOnTheirFriendsList()
        {
            using (TestServer server = TestServer.Start())
            {
                SocialManagerMain ann, bob;
                Friends(out ann, out bob);
                Assert.Equal("Ann", Friend(bob, ann).socialdata.PrimaryDisplayName);
            }
        }

        [Fact]
        public void NameChangeReachesTheFriendWhoseListShowsTheNewName()
        {
            using (TestServer server = TestServer.Start())
            {
                SocialManagerMain ann, bob;
                Friends(out ann, out bob);
                ann.GetUser().SetNewDisplayName("Annie", true);
                AccountsTests.TickUntilIdle(ann);
                Send(ann);
                AccountsTests.TickUntil(bob, () => Friend(bob, ann).socialdata.PrimaryDisplayName == "Annie" && AccountsTests.QueueIsIdle());
            }
        }

        [Fact]
        public void FriendWhoRemovesThePlayerLeavesTheirFriendsListOnTheirNextPoll()
        {
            using (TestServer server = TestServer.Start())
            {
                SocialManagerMain ann, bob;
                Friends(out ann, out bob);
                bool removed;
                bob.GetUser().RemoveFriendByUID(AccountsTests.PixID(ann), PartyType.Friends, out removed, true);
                Send(bob);
                AccountsTests.TickUntil(ann, () => Friend(ann, bob) == null && AccountsTests.QueueIsIdle());
            }
        }

        [Fact]
        public void ServersFriendsListsHoldTheFriendshipThatTheRequestMadeUntilTheRemovalEndsIt()
        {
            using (TestServer server = TestServer.Start())
            {
                SocialManagerMain ann, bob;
                Friends(out ann, out bob);
                FetchFriends(ann);
                FetchFriends(bob);
                Assert.Equal("Bob", Friend(ann, bob).socialdata.PrimaryDisplayName);
                Assert.Equal("Ann", Friend(bob, ann).socialdata.PrimaryDisplayName);

                bool removed;
                ann.GetUser().RemoveFriendByUID(AccountsTests.PixID(bob), PartyType.Friends, out removed, true);
                Send(ann);
                FetchFriends(ann);
                FetchFriends(bob);
                Assert.Null(Friend(ann, bob));
                Assert.Null(Friend(bob, ann));
            }
        }

        [Fact]
        public void ClanInviteFromTheLeaderReachesTheInvitedFriend()
        {
            using (TestServer server = TestServer.Start())
            {
                SocialManagerMain ann, bob;
                Friends(out ann, out bob);
                PartyType clan = PartyTypes.SocialTypeToParty(AccountsTests.GameSocial);
                ann.GetUser().CreateParty(clan, "Anglers");
                AccountsTests.TickUntilIdle(ann);
                bool has;
                string clanID = ann.GetUser().Partylists.GetThisParty(clan, out has).GetClanDescriptor().ClanID;

                ann.GetUser().SendPartyInviteToFriends(clan, Friend(ann, bob).socialdata.GetThisSocialPair(SocialType.PIX, out has));
                Send(ann);
                AccountsTests.TickUntil(bob, () => bob.GetUser().partyInvites.GetAllPartyInvites().Count > 0 && AccountsTests.QueueIsIdle());
                BrasaVel.User.Invites.PartyInvite invite = Assert.Single(bob.GetUser().partyInvites.GetAllPartyInvites());
                Assert.Equal(clan, invite.partyType);
                Assert.Equal(clanID, invite.partyId);
                Assert.Equal("Anglers", invite.partyName);
            }
        }

        /// <summary>
        /// Ann leads clan-7 with Bob in it. A join request for a clan she has left is consumed
        /// without a notice; a role update making Bob leader makes Ann, the old leader, an officer.
        /// </summary>
        [Fact]
        public void ClanMessages_ForAnEarlierClanAreConsumed_AndAHandedOnLeadershipMakesTheOldLeaderAnOfficer()
        {
            TRC_Main.InitializeTRC_Helper(new Rectangle(0, 0, 1, 1), Language.English);
            UserData ann = SocialManagerSaveLoadTests.GameWithAccountsAndParties().GetUser();
            string clan = ((int)PartyType.Clan).ToString();

            ann.pixmessages.GotMessageFromServer(new LocalRecievedPixMessage("join", "pix-cat", "ClanRequest", clan + "#clan-6", "PIX|pix-cat"), ann);
            Assert.Contains("join", ann.pixmessages.ConsumedMessages_UID);

            ann.pixmessages.GotMessageFromServer(new LocalRecievedPixMessage("lead", "pix-bob", "ClanRoleUpdate", clan + "#clan-7#" + (int)PartyUserRole.Leader, "PIX|pix-bob"), ann);
            bool has;
            BrasaVel.User.ClanDescriptor descriptor = ann.Partylists.GetThisParty(PartyType.Clan, out has).GetClanDescriptor();
            Assert.Equal(PartyUserRole.Officer, descriptor.playerrole);
            Assert.Equal(new[] { "pix-bob" }, descriptor.PixUIDS_OfLeaders);
            Assert.Equal(new[] { "pix-ann" }, descriptor.PixUIDS_OfAdmins);
        }

        [Fact]
        public void AppliedMessageIsConfirmedToTheServerAndNotAppliedAgain()
        {
            using (TestServer server = TestServer.Start())
            {
                SocialManagerMain ann, bob;
                Friends(out ann, out bob);
                // Bob drops Ann on his own; her request, applied once, must not bring her back.
                bool removed;
                bob.GetUser().RemoveFriendByUID(AccountsTests.PixID(ann), PartyType.Friends, out removed);
                Assert.True(removed);

                GetInbox inbox = new GetInbox { i = SocialTypes.PrependReturn(SocialType.PIX, AccountsTests.PixID(bob)), r = new System.Collections.Generic.List<string>() };
                AccountsTests.TickUntil(bob, () => bob.GetUser().pixmessages.ConsumedMessages_UID.Count == 0 && AccountsTests.QueueIsIdle());
                Assert.Empty(Assert.IsType<GetInboxResponse>(TestServer.Request<GetInboxResponse, GetInbox>(inbox)).p);
                Assert.Null(Friend(bob, ann));
            }
        }
    }
}
