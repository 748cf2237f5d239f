using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using BrasaVel;
using BrasaVel.AccountConflict;
using BrasaVel.Friends;
using BrasaVel.ServerQuery;
using Spring.Comms;
using Spring.DataBinding.Data;
using Tests.Comms;
using Tests.Server;
using Xunit;

namespace Tests.Social
{
    /// <summary>
    /// SocialManagerMain and ServerQueryManager keep their flags and queues in statics, and a ticked
    /// manager drives the process-wide SpringCommManager.Singleton: the tests that create or tick a
    /// manager run in this collection, alone, after the others.
    /// </summary>
    [CollectionDefinition("SocialManager", DisableParallelization = true)]
    public class SocialManagerCollection
    {
    }

    /// <summary>
    /// Players as a game drives them against the stand-in server (each test starts its own): a
    /// SocialManagerMain with a friends list whose player holds the game's own account, ticked by
    /// UpdateSocialManager. Every player's requests carry its own ids, but the query queue and the
    /// startup flags are static, so one player at a time is created and ticked until its queries
    /// are done.
    /// </summary>
    [Collection("SocialManager")]
    public class AccountsTests
    {
        /// <summary>
        /// The social type every player here is built with; its bare sub-account ids get this
        /// type's prefix from SocialTypes.PrependReturn before they go to the server.
        /// </summary>
        public const SocialType GameSocial = SocialType.DIF_UID;

        /// <summary>
        /// A game's start: the manager, the name the player enters, the game's own account, then
        /// ticks until the manager has registered it and run its name, friend code and friends steps.
        /// </summary>
        internal static SocialManagerMain NewPlayer(string name)
        {
            SocialManagerMain game = new SocialManagerMain(true, GameSocial, false, "save", true);
            // The name is set before the accounts are validated and sent; the name test below
            // checks that the server then holds this name rather than a default.
            game.GetUser().SetNewDisplayName(name, true);
            VallidateSocialUser.VallidateAccountsForSpringUser(game.GetUser(), GameSocial);
            // Returns only when every condition of TickUntilIdle holds; otherwise
            // TestServer.WaitUntil fails the test after 20 seconds.
            TickUntilIdle(game);
            return game;
        }

        /// <summary>
        /// Ticks once and then checks, sleeping 20 ms after each failed check, so even a condition
        /// that already holds costs one tick.
        /// </summary>
        internal static void TickUntil(SocialManagerMain game, Func<bool> inCondition)
        {
            TestServer.WaitUntil(delegate ()
            {
                game.UpdateSocialManager();
                return inCondition();
            });
        }

        /// <summary>
        /// Ticks until no registration or startup step is left and no query runs or waits.
        /// </summary>
        internal static void TickUntilIdle(SocialManagerMain game)
        {
            // All five parts must hold in the same check; the flags other than the user's own are
            // statics, so a step left running by an earlier player also keeps this loop going.
            TickUntil(game, () => !game.GetUser().HasSubAccountToRegisterOnServer && !SocialManagerMain.RetrieveNameOnStartup
                && !SocialManagerMain.NeedsToGetFriendCode && !SocialManagerMain.WaitingToGetFriendsListOnLogin && QueueIsIdle());
        }

        internal static bool QueueIsIdle()
        {
            // Both parts are needed: a query counts as live while it runs and while another waits
            // to run next, so checking only the first could return in the gap between two queued
            // queries.
            return !ServerQueryManager.IsRunningServerRequest && !ServerQueryManager.IsWaitingToRunAnotherQuery;
        }

        internal static string PixID(SocialManagerMain game)
        {
            bool has;
            // The found flag is dropped; every caller passes a player that NewPlayer has
            // registered.
            return game.GetUser().GetPixUID(out has);
        }

        static string Account(SocialManagerMain game, SocialType type)
        {
            bool has;
            SocialPair pair = game.GetUser().GetThisSocialPair(type, out has);
            // Fails unless the pair exists and the server has confirmed it, so any id returned
            // here belongs to a finished registration.
            Assert.True(has && pair.RegisteredWithServer, type + " account");
            return pair.UID;
        }

        static object SubAccountOnServer(string subAccountID)
        {
            // Asks the server which PIX id owns a game sub-account; the bare id is prefixed here,
            // so "old" goes out as PrependReturn(GameSocial, "old"). An unknown id comes back as
            // an ErrorDataPacket, as the deletion test shows.
            return TestServer.Request<GetPixIDFromSubAccountResponse, GetPixIDFromSubAccount>(new GetPixIDFromSubAccount { t = (int)GameSocial, i = SocialTypes.PrependReturn(GameSocial, subAccountID) });
        }

        static List<ServerCommunicationErrorType> FriendCodeResults()
        {
            // Keeps the errors of friend-code lookups in the order they were recorded and drops
            // every other request type.
            return ServerRequestPublicStatue.serversresults.Where(x => x.serverrequesttype == CurrentServerRequestType.GettingFriendByFriendCode).Select(x => x.error).ToList();
        }

        [Fact]
        public void GameTickedAgainstTheServerGetsItsAccountRegisteredAndItsFriendCode()
        {
            using (TestServer server = TestServer.Start())
            {
                SocialManagerMain game = NewPlayer("Ann");

                string pixID = Account(game, SocialType.Selvanex);
                string gameID = Account(game, GameSocial);
                // The server maps the game's sub-account back to the player's Selvanex-prefixed
                // PIX id, which proves the registration reached it.
                Assert.Equal(SocialTypes.PrependReturn(SocialType.Selvanex, pixID), Assert.IsType<GetPixIDFromSubAccountResponse>(SubAccountOnServer(gameID)).p);

                // The code the server holds for the player must be the one the client stored under
                // its FriendCode pair.
                string code = Assert.IsType<GetOwnFriendCodeResponse>(TestServer.Request<GetOwnFriendCodeResponse, GetOwnFriendCode>(new GetOwnFriendCode { i = SocialTypes.PrependReturn(SocialType.Selvanex, pixID) })).f;
                Assert.True(game.GetUser().CheckIsThisMyFriendCode(code));
                bool hasFriendsList;
                game.GetUser().Partylists.GetThisParty(PartyType.Friends, out hasFriendsList);
                Assert.True(hasFriendsList);
            }
        }

        [Fact]
        public void GameSavedBeforeReachingTheServerRegistersItsAccountAfterLoading()
        {
            SocialManagerMain offline = new SocialManagerMain(true, GameSocial, false, "save", true);
            offline.GetUser().SetNewDisplayName("Ann", true);
            VallidateSocialUser.VallidateAccountsForSpringUser(offline.GetUser(), GameSocial);
            // Saved without a single tick and before this test's server starts, so nothing of this
            // player has been sent yet.
            MemoryStream save = Save(offline);

            using (TestServer server = TestServer.Start())
            {
                SocialManagerMain game = Load(save);
                // Loading and then ticking alone must get the sub-account onto the server.
                TickUntilIdle(game);
                Assert.IsType<GetPixIDFromSubAccountResponse>(SubAccountOnServer(Account(game, GameSocial)));
            }
        }

        [Fact]
        public void PlayerNamedBeforeRegisteringKeepsThatName_AndAnotherAddsThemByFriendCodeWithIt_AfterAnUnknownCode()
        {
            using (TestServer server = TestServer.Start())
            {
                SocialManagerMain ann = NewPlayer("Ann");
                SocialManagerMain bob = NewPlayer("Bob");
                // Two players made one after the other get distinct PIX ids, so the shared static
                // queue kept their requests apart.
                Assert.NotEqual(PixID(ann), PixID(bob));

                Assert.Equal("Ann", ann.GetUser().GetMyDisplayNameAsString());
                Assert.Equal("Ann", Assert.IsType<GetNameResponse>(TestServer.Request<GetNameResponse, GetName>(new GetName { p = SocialTypes.PrependReturn(SocialType.Selvanex, PixID(ann)) })).n);

                bool has;
                string annsCode = ann.GetUser().GetThisSocialPair(SocialType.FriendCode, out has).UID;
                // Cleared so that FriendCodeResults counts only the two lookups below, not any
                // from the NewPlayer ticks.
                ServerRequestPublicStatue.serversresults.Clear();
                bob.GetUser().AddUserFromFriendCode("NOSUCHCODE");
                // Both lookups are queued before any tick; the expected results show they run in
                // the order they were added and that the unknown code's failure doesn't stop the
                // next one.
                bob.GetUser().AddUserFromFriendCode(annsCode);
                TickUntilIdle(bob);

                Assert.Equal(new List<ServerCommunicationErrorType> { ServerCommunicationErrorType.NotFound, ServerCommunicationErrorType.SUCCESS }, FriendCodeResults());
                PartyList friends = bob.GetUser().Partylists.GetThisParty(PartyType.Friends, out has);
                // Only Ann ends up on Bob's friends list, matched by her PIX id.
                Assert.Equal(new[] { PixID(ann) }, friends.partypeople.Select(x => x.SelvanexUID));
                Assert.Equal("Ann", bob.GetUser().connectedPlayers.GetConnectedPlayerByID(SocialType.PIX, PixID(ann), out has).socialdata.PrimaryDisplayName);
            }
        }

        [Fact]
        public void PlayersOwnNameAmongAPartysNamesBecomesTheirDisplayName()
        {
            using (TestServer server = TestServer.Start())
            {
                SocialManagerMain ann = NewPlayer("Ann");
                // Renamed on the server, as from another device.
                TestServer.Request<UpdateNameResponse, UpdateName>(new UpdateName { i = SocialTypes.PrependReturn(SocialType.Selvanex, PixID(ann)), n = "Annie" });

                // A clan list holding only the player, with an empty second list, goes through the
                // refresh; the client learns the server-side name from this refresh and the ticks
                // after it, not from the rename request.
                ann.GetUser().Partylists.GotPartiesFromServer_RefreshLists(new List<string> { PixID(ann) }, new List<string> { "" }, PartyType.Clan, ann.GetUser());
                TickUntilIdle(ann);

                Assert.Equal("Annie", ann.GetUser().GetMyDisplayNameAsString());
            }
        }

        static MemoryStream Save(SocialManagerMain game)
        {
            MemoryStream save = new MemoryStream();
            game.SaveSocialManager(new BinaryWriter(save));
            // Rewound so that a reader starts at the first byte; reading advances it, so each
            // saved stream here is loaded once.
            save.Position = 0;
            return save;
        }

        static SocialManagerMain Load(MemoryStream save)
        {
            SocialManagerMain game = new SocialManagerMain(true, GameSocial, false, "save", true);
            // A fresh manager built with NewPlayer's arguments reads the save.
            game.LoadSocialManager(new BinaryReader(save), false);
            return game;
        }

        [Fact]
        public void SubAccountsOnTheDeletionListAreDeletedFromTheServer_AlsoFromASaveLoadedBeforeConnecting()
        {
            using (FaultyLink link = new FaultyLink())
            {
                Environment.SetEnvironmentVariable("SPRING_COMMS_PORT", link.Port.ToString());
                // The client is pointed at the link's port and waits as TestServer.Start does,
                // counting sessions on link.Server, so the link can cut the connection later.
                TestServer.WaitUntil(() => SpringCommManager.Singleton.ConnectedToServer && link.Server.SessionsFinalized > 0);
                SocialManagerMain ann = NewPlayer("Ann");
                Sub_Login oldGameAccount = new Sub_Login { SType = (int)GameSocial, ATokenID = "", SubAccID = SocialTypes.PrependReturn(GameSocial, "old"), SubAcc = true, PIXID = SocialTypes.PrependReturn(SocialType.Selvanex, PixID(ann)), REG = "" };
                // Puts an extra game sub-account, "old", under Ann's PIX id on the server with
                // empty token and REG fields.
                TestServer.Request<Sub_LoginResponse, Sub_Login>(oldGameAccount);

                ann.GetUser().AddSubAccountForDeletionFromServer(GameSocial, "old");
                // Saved after "old" is listed for deletion but before any tick, so this save still
                // holds the pending deletion used at the end.
                MemoryStream listed = Save(ann);
                TickUntilIdle(ann);
                // The server's error reply carries "NOT FOUND" in MsgHeadStacks[0] once the
                // deletion has gone through.
                Assert.Equal("NOT FOUND", Assert.IsType<ErrorDataPacket>(SubAccountOnServer("old")).MsgHeadStacks[0]);

                // Deleted, it left the list.
                TestServer.Request<Sub_LoginResponse, Sub_Login>(oldGameAccount);
                SocialManagerMain again = Load(Save(ann));
                Assert.False(again.GetUser().HasSubAccountToRegisterOnServer);
                TickUntilIdle(again);
                // Registered again and checked after loading a save made after the deletion:
                // nothing is left to register and ticking doesn't delete "old" a second time.
                Assert.IsType<GetPixIDFromSubAccountResponse>(SubAccountOnServer("old"));

                // The game starts again and loads its save before the client has connected.
                TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
                closed.Start();
                Environment.SetEnvironmentVariable("SPRING_COMMS_PORT", ((IPEndPoint)closed.LocalEndpoint).Port.ToString());
                // The listener takes a free port and is stopped at once, so the client's next
                // connection attempts go to a port nobody listens on.
                closed.Stop();
                link.Mode = FaultyLink.Fault.Close;
                SpringCommManager.Singleton.DoRequest<GetNameResponse, GetName>(new GetName { p = "" }, delegate (object inResponse) { });
                // The request makes the client notice the closed link; waiting for the disconnect
                // ensures the save below is loaded while offline.
                TestServer.WaitUntil(() => !SpringCommManager.Singleton.ConnectedToServer);
                SocialManagerMain loaded = Load(listed);
                Environment.SetEnvironmentVariable("SPRING_COMMS_PORT", link.Port.ToString());
                // Pointing back at the link lets the client reconnect while the loaded player
                // ticks, and the deletion held in the earlier save runs then.
                TickUntilIdle(loaded);
                Assert.Equal("NOT FOUND", Assert.IsType<ErrorDataPacket>(SubAccountOnServer("old")).MsgHeadStacks[0]);
            }
        }

        [Fact]
        public void QueriesThatCannotGoThroughEndAndTheQueueGoesOn()
        {
            using (TestServer server = TestServer.Start())
            {
                // Cleared so that the expected results at the end hold only this test's two
                // friend-code lookups.
                ServerRequestPublicStatue.serversresults.Clear();
                // No account yet: the own friend code, and the friends list and mailbox queued behind
                // it, have nothing to ask with.
                SocialManagerMain newcomer = new SocialManagerMain(true, GameSocial, false, "save", false);
                newcomer.GetUser().GetOwnFriendCode();
                newcomer.GetUser().GetFriendsListFromServer();
                ServerQueryManager.TryToGetPixBoxMssages("", newcomer.GetUser().pixmessages.ConsumedMessages_UID);
                newcomer.GetUser().AddUserFromFriendCode("NOSUCHCODE");
                // Waits on the queue only: the test checks that each of the four queries ends
                // without an account, not that the newcomer finishes starting up.
                TickUntil(newcomer, QueueIsIdle);
                bool hasCode;
                newcomer.GetUser().GetThisSocialPair(SocialType.FriendCode, out hasCode);
                // No friend code was stored, so the own-code query ended without a result.
                Assert.False(hasCode);

                // The server refuses to ghost the player's account onto one it doesn't know.
                SocialManagerMain ann = NewPlayer("Ann");
                try
                {
                    AccountConflictStatus.SetAccountConflict(PixID(ann), "nobody", "");
                    ann.GetUser().AddUserFromFriendCode("NOSUCHCODE");
                    TickUntil(ann, QueueIsIdle);
                }
                finally
                {
                    // The flag is a static, reset here even if a step throws, so the tests that
                    // follow don't inherit it.
                    SocialManagerMain.BlockSaveGameDuringAccountConflict = false;
                }
                // One NotFound from the newcomer's lookup and one from Ann's made under the
                // conflict; NewPlayer's own ticks added no friend-code results to the cleared
                // list.
                Assert.Equal(new List<ServerCommunicationErrorType> { ServerCommunicationErrorType.NotFound, ServerCommunicationErrorType.NotFound }, FriendCodeResults());
            }
        }
    }
}
