using System;
using System.Collections.Generic;
using BrasaVel.Server;
using BrasaVel.ServerQuery;
using Spring.Comms;
using Spring.Comms.Core.GameEvents;
using Spring.Comms.Errors;
using Spring.DataBinding.Data;
using Xunit;

namespace Tests.Server
{
    /// <summary>
    /// The stand-in server as the client reaches it: each test starts its own server, so each
    /// starts with an empty store.
    /// </summary>
    [Collection(TestServer.Collection)]
    public class GameServerTests
    {
        static object Login(string inToken, SocialType inSocialType, string inPixID, string inSubAccountID)
        {
            object response = null;
            bool answered = false;
            Assert.True(SpringCommManager.Singleton.LoginWithSubAccount(inToken, inSocialType, delegate (object inResponse)
            {
                response = inResponse;
                answered = true;
            }, inPixID, inSubAccountID));
            TestServer.PumpUntil(() => answered);
            return response;
        }

        static string NewAccount(string inSubAccountID)
        {
            return Assert.IsType<Sub_LoginResponse>(Login("token", SocialType.Facebook, "", inSubAccountID)).PIXID.Split(':')[0];
        }

        static string ErrorHead(object inResponse)
        {
            return Assert.IsType<ErrorDataPacket>(inResponse).MsgHeadStacks[0];
        }

        [Fact]
        public void SubLogin_MakesAnAccount_FindsItAgainBySubAccount_AndRefusesAnotherAccountsSubAccount()
        {
            using (TestServer server = TestServer.Start())
            {
                Assert.True(SpringCommManager.Singleton.IsSessionConnected);
                Assert.Equal(1, server.Server.SessionsFinalized);

                Sub_LoginResponse made = Assert.IsType<Sub_LoginResponse>(Login("fb-token", SocialType.Facebook, "", "FAC|100"));
                Assert.True(made.NEW);
                Assert.Equal((int)SocialType.Facebook, made.SType);
                string[] ids = made.PIXID.Split(':');
                string[] tokens = made.ATOK.Split(':');
                Assert.Equal(SocialType.Selvanex, SocialTypes.GetSocialTypeFromID(ids[0]));
                Assert.Equal(new[] { "FAC|100" }, ids[1..]);
                Assert.Equal("fb-token", tokens[1]);

                // The same sub-account, and the game's own, lead to that account.
                Sub_LoginResponse again = Assert.IsType<Sub_LoginResponse>(Login("game-token", SocialType.DND_UID, SocialTypes.StripPrepend(ids[0]), "DND|7"));
                Assert.False(again.NEW);
                Assert.Equal(ids[0] + ":FAC|100:DND|7", again.PIXID);

                // The player's own account logs in with the token the server gave it, and only so.
                Assert.False(Assert.IsType<Sub_LoginResponse>(Login(tokens[0], SocialType.Selvanex, "", ids[0])).NEW);
                Assert.Equal(LoginError.PIX_ACCES_TOKEN_WRONG, ErrorHead(Login("stolen", SocialType.Selvanex, "", ids[0])));

                string other = NewAccount("FAC|200");
                Assert.Equal(LoginError.FACEBOOK_PIX_ID_CONFLICT, ErrorHead(Login("fb-token", SocialType.Facebook, other, "FAC|100")));
                Assert.Equal(LoginError.GAME_PIX_ID_NOT_THERE, ErrorHead(Login("fb-token", SocialType.Facebook, "nobody", "FAC|300")));
            }
        }

        /// <summary>
        /// Runs one of 006's server requests (ServerQuery/Do*.cs), which sends from its
        /// constructor, and pumps until its callback has its result.
        /// </summary>
        static ServerRequestResponse Query(Action<Action<ServerRequestResponse>> inSend)
        {
            ServerRequestResponse result = null;
            inSend(delegate (ServerRequestResponse inResult) { result = inResult; });
            TestServer.PumpUntil(() => result != null);
            return result;
        }

        [Fact]
        public void UpdateName_IsReadBackByGetName_AndThroughTheFriendCode()
        {
            using (TestServer server = TestServer.Start())
            {
                string pixID = NewAccount("FAC|1");
                Assert.Equal(ServerRequestErrorType.NoError_EverythingIsGreat, Query(x => new DoUpdateNameRequest(x.Invoke, new UpdateName { i = pixID, n = "Ada" })).error);

                ServerRequestResponse name = Query(x => new DoGetNameRequest(x.Invoke, new GetName { p = pixID }));
                Assert.Equal("Ada", name.displayName);

                string code = Query(x => new DoGetOwnFriendCodeRequest(x.Invoke, new GetOwnFriendCode { i = pixID })).friendCode;
                ServerRequestResponse friend = Query(x => new DoGetFriendFromCodeRequest(x.Invoke, new GetFriendFromCode { f = code }));
                Assert.Equal(ServerRequestErrorType.NoError_EverythingIsGreat, friend.error);
                Assert.Equal("Ada", friend.displayName);
                Assert.Equal(SocialTypes.StripPrepend(pixID), friend.pixId);
            }
        }

        [Fact]
        public void UnknownFriendCode_ReachesTheCallerAsFriendCodeNotFound()
        {
            using (TestServer server = TestServer.Start())
            {
                NewAccount("FAC|1");
                ServerRequestResponse friend = Query(x => new DoGetFriendFromCodeRequest(x.Invoke, new GetFriendFromCode { f = "NOSUCHCODE" }));
                Assert.Equal(ServerRequestErrorType.FriendCode_NotFound, friend.error);
            }
        }

        [Fact]
        public void GhostedAccount_AnswersItsNameWithTheIdItBecame()
        {
            using (TestServer server = TestServer.Start())
            {
                string local = NewAccount("FAC|1");
                string kept = NewAccount("FAC|2");
                Assert.True(Assert.IsType<GhostAccountResponse>(TestServer.Request<GhostAccountResponse, GhostAccount>(new GhostAccount { o = local, n = kept, f = "" })).s);

                ErrorDataPacket error = Assert.IsType<ErrorDataPacket>(TestServer.Request<GetNameResponse, GetName>(new GetName { p = local }));
                Assert.Equal(RequestError.PIX_ID_GHOSTED, error.MsgHeadStacks[0]);
                Assert.Equal(kept, error.MsgBodyStacks[0]);
            }
        }

        [Fact]
        public void Party_CreatorLeads_MembersJoin_OnlyAHigherRoleActs_AndTheLeadIsHandedOver()
        {
            using (TestServer server = TestServer.Start())
            {
                int clan = (int)PartyType.DIF_Clan;
                CreatePartyResponse created = Assert.IsType<CreatePartyResponse>(TestServer.Request<CreatePartyResponse, CreateParty>(new CreateParty { t = clan, n = "Anglers", p = "PIX|lead" }));
                Assert.True(created.s);
                Assert.Equal(PartyType.DIF_Clan, PartyTypes.GetPartyTypeFromUID(created.c));

                JoinPartyResponse joined = Assert.IsType<JoinPartyResponse>(TestServer.Request<JoinPartyResponse, JoinParty>(new JoinParty { t = clan, c = created.c, p = "PIX|crew" }));
                Assert.True(joined.s);
                Assert.Equal(new List<string> { "PIX|lead", "PIX|crew" }, joined.mp);
                Assert.Equal(new List<int> { (int)PartyUserRole.Leader, (int)PartyUserRole.Member }, joined.mr);

                Assert.False(Assert.IsType<KickUserFromPartyResponse>(TestServer.Request<KickUserFromPartyResponse, KickUserFromParty>(new KickUserFromParty { t = clan, c = created.c, p = "PIX|crew", m = "PIX|lead" })).s);
                Assert.True(Assert.IsType<UpdateUserRoleResponse>(TestServer.Request<UpdateUserRoleResponse, UpdateUserRole>(new UpdateUserRole { t = clan, c = created.c, p = "PIX|lead", m = "PIX|crew", r = (int)PartyUserRole.Leader })).s);

                GetPartyResponse party = Assert.IsType<GetPartyResponse>(TestServer.Request<GetPartyResponse, GetParty>(new GetParty { p = "PIX|lead", t = clan }));
                Assert.True(party.f);
                Assert.Equal("Anglers", party.n);
                Assert.Equal(new List<int> { (int)PartyUserRole.Admin, (int)PartyUserRole.Leader }, party.mr);
            }
        }

        [Fact]
        public void CloudSave_IsLoadedBack_AndAMissingOneAnswersNoCloudSave()
        {
            using (TestServer server = TestServer.Start())
            {
                int game = (int)SocialType.DND_UID;
                Assert.True(Assert.IsType<CloudSaveOnServerResponse>(TestServer.Request<CloudSaveOnServerResponse, CloudSaveOnServer>(new CloudSaveOnServer { socialtype = game, pixid = "abc", savedata = "level 3" })).s);

                Assert.Equal("level 3", Assert.IsType<GetCloudSaveFromServerResponse>(TestServer.Request<GetCloudSaveFromServerResponse, GetCloudSaveFromServer>(new GetCloudSaveFromServer { socialtype = game, pixid = "PIX|abc" })).d);
                Assert.Equal("NO CLOUD SAVE", ErrorHead(TestServer.Request<GetCloudSaveFromServerResponse, GetCloudSaveFromServer>(new GetCloudSaveFromServer { socialtype = (int)SocialType.DIF_UID, pixid = "abc" })));
            }
        }

        [Fact]
        public void Inbox_HoldsPushedMessages_UntilTheirIdsComeBackAsRead()
        {
            using (TestServer server = TestServer.Start())
            {
                PixPackage message = new PixPackage { SID = "PIX|a", PT = "note", PPID = "m1", PLOH = "hi", PLO = "" };
                Assert.True(Assert.IsType<PushToInboxResponse>(TestServer.Request<PushToInboxResponse, PushToInbox>(new PushToInbox { p = message, r = "PIX|b" })).s);

                GetInboxResponse inbox = Assert.IsType<GetInboxResponse>(TestServer.Request<GetInboxResponse, GetInbox>(new GetInbox { i = "PIX|b", r = new List<string>() }));
                Assert.Equal("hi", Assert.Single(inbox.p).PLOH);
                Assert.Empty(Assert.IsType<GetInboxResponse>(TestServer.Request<GetInboxResponse, GetInbox>(new GetInbox { i = "PIX|b", r = new List<string> { "m1" } })).p);
            }
        }

        [Fact]
        public void EventScores_RankTheBoard_AndTheEventsMetaReadsAsAnEventBase()
        {
            using (TestServer server = TestServer.Start())
            {
                // A lower score than a player's best leaves the best.
                foreach ((string id, int score) in new[] { ("PIX|a", 50), ("PIX|b", 90), ("PIX|c", 70), ("PIX|a", 40) })
                {
                    TestServer.Request<Set_GameEventSubmitEventRequest_Response, Set_GameEventSubmitEventRequest>(new Set_GameEventSubmitEventRequest { EID = "", ID = id, SCORE = score, UNAME = id, CID = "" });
                }

                object response = null;
                Assert.True(SpringCommManager.Singleton.GetEventsLeaderboard(EVENTLEADERBOARDTYPE.FromRank, "PIX|a", 2, 1, null, delegate (object inResponse) { response = inResponse; }));
                TestServer.PumpUntil(() => response != null);
                LBE_Packet[] board = Assert.IsType<Get_GameEventLeaderBoard_Response>(response).LBES;
                Assert.Equal(new[] { "PIX|c", "PIX|a" }, System.Array.ConvertAll(board, x => x.ID));
                Assert.Equal(new[] { 2, 3 }, System.Array.ConvertAll(board, x => x.Rank));
                Assert.Equal(50, board[1].Score);

                string[] meta = Assert.IsType<Get_GameEventGetEventMetaFromEventID_Response>(TestServer.Request<Get_GameEventGetEventMetaFromEventID_Response, Get_GameEventGetEventMetaFromEventID>(new Get_GameEventGetEventMetaFromEventID { ID = "spring-cup" })).SEME;
                EventBase gameEvent = EventBase.GetEventBaseFromStringArr(meta);
                Assert.Equal("spring-cup", gameEvent.EventUID);
                Assert.True(gameEvent.endeventtime > gameEvent.starteventtime);
            }
        }
    }
}
