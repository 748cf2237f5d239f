/*
 * Logs in to the test server through SpringCommManager.Singleton and checks account creation,
 * sub-account linking, token checks, and the name and friend-code requests. Login and Query each
 * start an asynchronous call whose callback stores the answer, then pump with TestServer.PumpUntil
 * until it arrives, so each helper returns only after the server has replied. NewAccount logs in
 * with an unused sub-account and returns the new account's ID, the first part of the
 * colon-separated PIXID.
 */
using System;
using BrasaVel.Server;
using BrasaVel.ServerQuery;
using Spring.Comms;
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
        /// <summary>
        /// LoginWithSubAccount must accept the request by returning true; answered is kept apart
        /// from response so that a null reply still ends the wait.
        /// </summary>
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
            // PIXID holds the account ID followed by its sub-accounts, separated by colons; part 0
            // is the account.
            return Assert.IsType<Sub_LoginResponse>(Login("token", SocialType.Facebook, "", inSubAccountID)).PIXID.Split(':')[0];
        }

        static string ErrorHead(object inResponse)
        {
            // Asserts the reply is an ErrorDataPacket and returns its first header, which the
            // tests compare with LoginError values.
            return Assert.IsType<ErrorDataPacket>(inResponse).MsgHeadStacks[0];
        }

        [Fact]
        public void SubLogin_MakesAnAccount_FindsItAgainBySubAccount_AndRefusesAnotherAccountsSubAccount()
        {
            using (TestServer server = TestServer.Start())
            {
                Assert.True(SpringCommManager.Singleton.IsSessionConnected);
                // Start is expected to leave the client connected with exactly one finalized
                // session before any login.
                Assert.Equal(1, server.Server.SessionsFinalized);

                Sub_LoginResponse made = Assert.IsType<Sub_LoginResponse>(Login("fb-token", SocialType.Facebook, "", "FAC|100"));
                Assert.True(made.NEW);
                Assert.Equal((int)SocialType.Facebook, made.SType);
                // For "FAC|100" the parts line up, as PIXID "account:FAC|100" and ATOK
                // "accountToken:fb-token", so tokens[0] is the token the server issued for the
                // account itself.
                string[] ids = made.PIXID.Split(':');
                string[] tokens = made.ATOK.Split(':');
                Assert.Equal(SocialType.Selvanex, SocialTypes.GetSocialTypeFromID(ids[0]));
                Assert.Equal(new[] { "FAC|100" }, ids[1..]);
                Assert.Equal("fb-token", tokens[1]);

                // The same sub-account, and the game's own, lead to that account.
                Sub_LoginResponse again = Assert.IsType<Sub_LoginResponse>(Login("game-token", SocialType.DND_UID, SocialTypes.StripPrepend(ids[0]), "DND|7"));
                // Logging in with the game's DND sub-account and the existing account ID, prefix
                // stripped, links DND|7 to it after FAC|100.
                Assert.False(again.NEW);
                Assert.Equal(ids[0] + ":FAC|100:DND|7", again.PIXID);

                // The player's own account logs in with the token the server gave it, and only so.
                Assert.False(Assert.IsType<Sub_LoginResponse>(Login(tokens[0], SocialType.Selvanex, "", ids[0])).NEW);
                Assert.Equal(LoginError.PIX_ACCES_TOKEN_WRONG, ErrorHead(Login("stolen", SocialType.Selvanex, "", ids[0])));

                string other = NewAccount("FAC|200");
                // FAC|100 already belongs to the first account, so claiming it for another is
                // refused; an account ID the store lacks gives GAME_PIX_ID_NOT_THERE.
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
            // The caller's send passes this delegate's Invoke to the request as its callback.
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
                // The request sends from its constructor, so the object itself is not kept; only
                // the callback's result is read.
                Assert.Equal(ServerRequestErrorType.NoError_EverythingIsGreat, Query(x => new DoUpdateNameRequest(x.Invoke, new UpdateName { i = pixID, n = "Ada" })).error);

                ServerRequestResponse name = Query(x => new DoGetNameRequest(x.Invoke, new GetName { p = pixID }));
                Assert.Equal("Ada", name.displayName);

                // The friend code is fetched and then resolved back; the friend's pixId is
                // expected without the prefix that the account ID carries.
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
                // An account exists, so the store is not empty, yet a code nobody was given is
                // expected to come back as FriendCode_NotFound.
                ServerRequestResponse friend = Query(x => new DoGetFriendFromCodeRequest(x.Invoke, new GetFriendFromCode { f = "NOSUCHCODE" }));
                Assert.Equal(ServerRequestErrorType.FriendCode_NotFound, friend.error);
            }
        }
    }
}
