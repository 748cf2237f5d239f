using System;
using System.Collections.Generic;
using System.Linq;
using BrasaVel;
using BrasaVel.Friends;
using BrasaVel.PixBox.Messages;
using BrasaVel.ServerQuery;
using BrasaVel.ServerQuery.Party;
using BrasaVel.User;
using BrasaVel.User.PixBox;
using Spring.Comms;
using Spring.DataBinding.Data;
using Tests.Server;
using Xunit;

namespace Tests.Social
{
    /// <summary>
    /// Clans as two players drive them through UserData against the stand-in server (players made
    /// and ticked as in AccountsTests). A player sees the other's changes once it gets its party
    /// from the server again.
    /// </summary>
    [Collection("SocialManager")]
    public class PartiesTests
    {
        /// <summary>
        /// The clan type of the tests' game (SocialManagerMain's game social).
        /// </summary>
        static readonly PartyType Clan = PartyTypes.SocialTypeToParty(AccountsTests.GameSocial);

        /// <summary>
        /// The player's clan as "name: member role, …; own role", with the members named as in inNames.
        /// </summary>
        static string ClanOf(SocialManagerMain inGame, Dictionary<string, string> inNames)
        {
            bool has;
            // The has flag reports whether the player holds a clan of this type; without one the
            // result is the fixed text "no clan".
            PartyList party = inGame.GetUser().Partylists.GetThisParty(Clan, out has);
            if (!has)
            {
                return "no clan";
            }
            ClanDescriptor clan = party.GetClanDescriptor();
            // Members appear in partypeople order and each id is looked up in inNames, so a member
            // missing from the dictionary throws KeyNotFoundException. For example, Bob as a
            // member of Ann's clan reads "Wolves: Ann Leader, Bob Member; own role Member".
            return clan.ClanName + ": " + string.Join(", ", party.partypeople.Select(x => inNames[x.SelvanexUID] + " " + clan.GetPlayerRole(x.SelvanexUID))) + "; own role " + clan.playerrole;
        }

        /// <summary>
        /// Runs a party action and ticks the player until the queue is done.
        /// </summary>
        internal static void Do(SocialManagerMain inGame, Action<UserData> inAction)
        {
            // The action only queues requests, and ticking until idle lets their replies land
            // before the caller reads any state.
            inAction(inGame.GetUser());
            AccountsTests.TickUntilIdle(inGame);
        }

        static ServerResultsEntry LastResult(CurrentServerRequestType inType)
        {
            // Takes the newest recorded result of this request type; Last throws
            // InvalidOperationException if there is none.
            return ServerRequestPublicStatue.serversresults.Last(x => x.serverrequesttype == inType);
        }

        internal static SocialManagerMain AnnWithClan(out string outClanID)
        {
            SocialManagerMain ann = AccountsTests.NewPlayer("Ann");
            Do(ann, user => user.CreateParty(Clan, "Wolves"));
            bool has;
            // The clan id is whatever the server assigned, read back from Ann's own list after the
            // create has been ticked through.
            outClanID = ann.GetUser().Partylists.GetThisParty(Clan, out has).GetClanDescriptor().ClanID;
            return ann;
        }

        [Fact]
        public void ClanCreatedFoundJoinedPromotedRenamedKickedAndLeft_ShowsInBothPlayersPartylists()
        {
            using (TestServer server = TestServer.Start())
            {
                string clanID;
                SocialManagerMain ann = AnnWithClan(out clanID);
                SocialManagerMain bob = AccountsTests.NewPlayer("Bob");
                string annID = AccountsTests.PixID(ann), bobID = AccountsTests.PixID(bob);
                Dictionary<string, string> names = new Dictionary<string, string> { { annID, "Ann" }, { bobID, "Bob" } };
                Assert.StartsWith("PDIF|", clanID);
                Assert.Equal("Wolves: Ann " + PartyUserRole.Leader + "; own role " + PartyUserRole.Leader, ClanOf(ann, names));

                // The join is asked while the find still runs, so it waits in the queue.
                ServerRequestPublicStatue.serversresults.Clear();
                Do(bob, user => { user.FindPartyByID(Clan, clanID); user.JoinParty(Clan, clanID); });
                ServerResultsEntry found = LastResult(CurrentServerRequestType.FindPartyById);
                // The find ran before the queued join, so it still counts one member, Ann.
                Assert.Equal((ServerCommunicationErrorType.SUCCESS, "Wolves", 1), (found.error, found.ClanName, found.MemberCount));
                Assert.Equal("Wolves: Ann " + PartyUserRole.Leader + ", Bob " + PartyUserRole.Member + "; own role " + PartyUserRole.Member, ClanOf(bob, names));
                // Ann's list was filled before Bob joined, and only fetching the party again adds
                // him.
                Do(ann, user => user.GetParty(Clan));
                Assert.Equal("Wolves: Ann " + PartyUserRole.Leader + ", Bob " + PartyUserRole.Member + "; own role " + PartyUserRole.Leader, ClanOf(ann, names));

                Do(ann, user => user.UpdateUserRole(Clan, clanID, bobID, PartyUserRole.Admin, 5));
                Do(bob, user => user.GetParty(Clan));
                Assert.Equal("Wolves: Ann " + PartyUserRole.Leader + ", Bob " + PartyUserRole.Admin + "; own role " + PartyUserRole.Leader, ClanOf(ann, names));
                Assert.Equal("Wolves: Ann " + PartyUserRole.Leader + ", Bob " + PartyUserRole.Admin + "; own role " + PartyUserRole.Admin, ClanOf(bob, names));

                Do(ann, user => user.ChangePartyName(Clan, "Wolf Pack", clanID));
                Do(bob, user => user.GetParty(Clan));
                Assert.StartsWith("Wolf Pack: ", ClanOf(ann, names));
                Assert.StartsWith("Wolf Pack: ", ClanOf(bob, names));

                Do(ann, user => user.KickUserFromParty(Clan, clanID, bobID));
                Do(bob, user => user.GetParty(Clan));
                Assert.Equal("Wolf Pack: Ann " + PartyUserRole.Leader + "; own role " + PartyUserRole.Leader, ClanOf(ann, names));
                // After the kick, Bob's fetch leaves him without any clan entry.
                Assert.Equal("no clan", ClanOf(bob, names));

                Do(bob, user => user.FindPartyByID(Clan, "PDIF|nosuchclan"));
                Assert.Equal(ServerCommunicationErrorType.NotFound, LastResult(CurrentServerRequestType.FindPartyById).error);

                Do(ann, user => user.ExitParty(Clan, clanID));
                Assert.Equal("no clan", ClanOf(ann, names));
                // Ann was the only member left, so after her exit the server no longer finds the
                // clan by its id.
                Do(bob, user => user.FindPartyByID(Clan, clanID));
                Assert.Equal(ServerCommunicationErrorType.NotFound, LastResult(CurrentServerRequestType.FindPartyById).error);
            }
        }

        [Fact]
        public void TheGamesClanTypeIsTheOneReadBack_ByTheRosterQueryAndTheClanLeaderboard()
        {
            using (TestServer server = TestServer.Start())
            {
                string clanID;
                SocialManagerMain ann = AnnWithClan(out clanID);
                UserData user = ann.GetUser();

                // The roster of the game's clan may be asked for without its id.
                user.Partylists.RemoveParty(Clan);
                Do(ann, x => x.GetPartyFromServer(Clan, ""));
                bool has;
                Assert.Equal(new[] { AccountsTests.PixID(ann) }, user.Partylists.GetThisParty(Clan, out has).partypeople.Select(x => x.SelvanexUID));

                user.Partylists.SetClanDescription("Wolves", clanID, Clan);
                // The score goes straight to the server with the clan's id as CID, bypassing Ann's
                // own queue.
                TestServer.Request<Set_GameEventSubmitEventRequest_Response, Set_GameEventSubmitEventRequest>(new Set_GameEventSubmitEventRequest { EID = "cup", ID = "PIX|" + AccountsTests.PixID(ann), SCORE = 40, UNAME = "Ann", CID = clanID });
                ann.GetMyClanScoreFromServer("cup", user, Clan);
                // The leaderboard only appears once the clan score reply has been applied, and its
                // entry for Ann must carry the 40 that was submitted.
                AccountsTests.TickUntil(ann, () => user.livestats.GetThisLeaderboard("cup", true) != null);
                Assert.Equal(40, user.livestats.GetMyScoreFromThisLeaderBoard(user, "cup", true).Score);
            }
        }

        [Fact]
        public void BrowsingListsTheClansToItsCaller()
        {
            using (TestServer server = TestServer.Start())
            {
                string clanID;
                SocialManagerMain ann = AnnWithClan(out clanID);
                ServerRespondedToGetListOfPartyRequest list = null;
                // The callback assigns list, which is the only thing the tick below waits on.
                ann.GetUser().GetListOfPartiesForBrowsing(10, x => list = x);
                AccountsTests.TickUntil(ann, () => list != null);

                Assert.Equal(new[] { clanID }, list.ClanIDs);
                Assert.Equal(new[] { "Wolves" }, list.ClanNames);
                // The owner comes back as Ann's id with the SocialType.Selvanex prefix, not the
                // PIX one.
                Assert.Equal(new[] { SocialTypes.PrependReturn(SocialType.Selvanex, AccountsTests.PixID(ann)) }, list.ClanOwners);
                Assert.Equal(new[] { 1 }, list.ClanMemberCount);
            }
        }

        /// <summary>
        /// A message as the sender builds it, as the receiver gets it from the inbox.
        /// </summary>
        static LocalRecievedPixMessage Received(SendableMessageFromClient inMessage)
        {
            // Building a SendableMessage yields the package that would go to the server. Copying
            // its fields into a LocalRecievedPixMessage gives what the inbox would hand over, so
            // it can be passed straight to GotMessageFromServer.
            PixPackage sent = new SendableMessage(inMessage).pxmessageToSend;
            return new LocalRecievedPixMessage(sent.PPID, sent.SID, sent.PT, sent.PLOH, sent.PLO);
        }

        [Fact]
        public void AMemberWhoLeavesTheClanIsRemovedFromTheClanTheLeaveMessageNames()
        {
            using (TestServer server = TestServer.Start())
            {
                string clanID;
                SocialManagerMain ann = AnnWithClan(out clanID);
                SocialManagerMain bob = AccountsTests.NewPlayer("Bob");
                Do(bob, user => user.JoinParty(Clan, clanID));
                // Ann fetches the party so Bob is on her list first; otherwise the final check
                // would pass without anything being removed.
                Do(ann, user => user.GetParty(Clan));
                string annID = AccountsTests.PixID(ann), bobID = AccountsTests.PixID(bob);

                SendableMessageFromClient leave = new SendableMessageFromClient();
                // The leave is built as Bob's remove-friend message to Ann, naming the clan type
                // in its list.
                leave.ConstructAsRemoveFriend(bob.GetUser(), bobID, annID, new List<PartyType> { Clan });
                ann.GetUser().pixmessages.GotMessageFromServer(Received(leave), ann.GetUser());
                bool has;
                // Applying the message removes Bob from Ann's clan, so the only id left is hers.
                Assert.Equal(new[] { annID }, ann.GetUser().Partylists.GetThisParty(Clan, out has).partypeople.Select(x => x.SelvanexUID));
            }
        }
    }
}
