using System;
using System.Collections.Generic;
using System.Linq;
using BrasaVel;
using BrasaVel.CloudSave;
using BrasaVel.ServerQuery;
using BrasaVel.User.LStats;
using Spring.Comms;
using Spring.DataBinding.Data;
using Tests.Server;
using Xunit;

namespace Tests.Social
{
    /// <summary>
    /// Game events, their scores and leaderboards, the server's leaderboard and the cloud save, as
    /// a game drives them through SocialManagerMain and its UserData against the stand-in server
    /// (players made and ticked as in AccountsTests).
    /// </summary>
    [Collection("SocialManager")]
    public class EventsTests
    {
        /// <summary>
        /// A new player, named Ada, with a server account.
        /// </summary>
        static SocialManagerMain RegisteredGame()
        {
            // Every test here names its player Ada, so leaderboard entries come back with that
            // name.
            return AccountsTests.NewPlayer("Ada");
        }

        /// <summary>
        /// The server opens an event when it first hears of its id.
        /// </summary>
        static void PostEvent(string inEventID)
        {
            // Only the server-side effect is used; the reply is dropped.
            TestServer.Request<Get_GameEventGetEventMetaFromEventID_Response, Get_GameEventGetEventMetaFromEventID>(new Get_GameEventGetEventMetaFromEventID { ID = inEventID });
        }

        /// <summary>
        /// The game asks for the events and updates until it holds inCount of them.
        /// </summary>
        static void FetchEvents(SocialManagerMain inGame, int inCount)
        {
            inGame.GetEventsFromServer();
            // Waits for an exact count, so a fetch that brings one event too many keeps ticking
            // until the 20-second limit fails the test.
            AccountsTests.TickUntil(inGame, () => inGame.GetUser().userEvents.GetAllEvents().Count == inCount && AccountsTests.QueueIsIdle());
        }

        /// <summary>
        /// A registered game that has fetched two events posted on the server.
        /// </summary>
        static SocialManagerMain GameWithTwoEvents()
        {
            SocialManagerMain game = RegisteredGame();
            PostEvent("spring-cup");
            PostEvent("autumn-cup");
            // Both events are posted before the single fetch, so one fetch has to bring two.
            FetchEvents(game, 2);
            return game;
        }

        static void SubmitScore(string inEventID, string inPixID, int inScore)
        {
            // Writes a score for a made-up player straight to the server; the PIX id also serves
            // as the shown name and the clan id is left empty.
            TestServer.Request<Set_GameEventSubmitEventRequest_Response, Set_GameEventSubmitEventRequest>(new Set_GameEventSubmitEventRequest { EID = inEventID, ID = inPixID, SCORE = inScore, UNAME = inPixID, CID = "" });
        }

        static List<string> EventIDs(UserData inUser)
        {
            // Sorted, so comparisons don't depend on the order the events arrived in.
            return inUser.userEvents.GetAllEvents().Select(x => x.eventbase.EventUID).OrderBy(x => x).ToList();
        }

        [Fact]
        public void EventsPostedOnTheServer_ArriveInUserEvents_AndALaterFetchBringsOnlyTheNewOnes()
        {
            using (TestServer server = TestServer.Start())
            {
                SocialManagerMain game = GameWithTwoEvents();
                UserData user = game.GetUser();
                Assert.Equal(new List<string> { "autumn-cup", "spring-cup" }, EventIDs(user));
                // An event fetched now is still active an hour later.
                Assert.True(user.userEvents.GetAllEvents()[0].GetIsActive(DateTime.UtcNow.AddHours(1)));

                PostEvent("winter-cup");
                FetchEvents(game, 3);
                Assert.Equal(new List<string> { "autumn-cup", "spring-cup", "winter-cup" }, EventIDs(user));
                // Three events arrived over two fetches with no duplicates, so the second fetch
                // added only winter-cup; LastEventIndexGet reads 3 here and -1 before any event
                // arrives, as the failed-fetch test shows.
                Assert.Equal(3, user.userEvents.LastEventIndexGet);
                // Each is open for seven days, so none has expired in an hour and all have in eight days.
                Assert.Empty(user.userEvents.GetExpiredEventsByDateTime(DateTime.UtcNow.AddHours(1), false));
                // Past the seven days every event is expired, all 3 of them.
                Assert.Equal(3, user.userEvents.GetExpiredEventsByDateTime(DateTime.UtcNow.AddDays(8), false).Count);
            }
        }

        [Fact]
        public void AFailedEventsFetch_EndsEmpty_AndTheNextFetchStillRuns()
        {
            using (Tests.Comms.FaultyLink link = new Tests.Comms.FaultyLink())
            {
                Environment.SetEnvironmentVariable("SPRING_COMMS_PORT", link.Port.ToString());
                // The client is pointed at the link, and the wait matches TestServer.Start, so the
                // link can cut the connection later.
                TestServer.WaitUntil(() => SpringCommManager.Singleton.ConnectedToServer && link.Server.SessionsFinalized > 0);
                // No NewPlayer here: this player has no account and is never ticked to idle before
                // the fetch.
                SocialManagerMain game = new SocialManagerMain(true, AccountsTests.GameSocial, false, "save");
                UserData user = game.GetUser();

                link.Mode = Tests.Comms.FaultyLink.Fault.Close;
                game.GetEventsFromServer();
                // Only the queue is waited on: the failed fetch must end rather than stay running
                // or waiting.
                AccountsTests.TickUntil(game, () => AccountsTests.QueueIsIdle());
                Assert.Empty(user.userEvents.GetAllEvents());
                // Nothing was stored and the index keeps its starting value of -1.
                Assert.Equal(-1, user.userEvents.LastEventIndexGet);

                // The client must be connected again before the event is posted through it.
                TestServer.WaitUntil(() => SpringCommManager.Singleton.ConnectedToServer);
                PostEvent("spring-cup");
                // The next fetch runs and brings the new event, so the failed one left no query
                // stuck in the queue.
                FetchEvents(game, 1);
            }
        }

        [Fact]
        public void TwoScoresOfThePlayer_AreBothSubmitted_AndComeBackWithTheNameAndRanks_AloneOrWithAsManyAboveAsBelow()
        {
            using (TestServer server = TestServer.Start())
            {
                SocialManagerMain game = GameWithTwoEvents();
                UserData user = game.GetUser();
                SubmitScore("spring-cup", "PIX|bob", 90);
                // With Bob at 90 and cy at 50, Ada's 70 ranks 2 on spring-cup, while autumn-cup
                // holds only her 40, at rank 1.
                SubmitScore("spring-cup", "PIX|cy", 50);

                user.AddScoreTouserEvents(70, "spring-cup");
                user.AddScoreTouserEvents(40, "autumn-cup");
                user.userEvents.SubmitNewScoresToServer(user);
                // Both scores are queued first and sent by a single call; the loop waits until
                // none are left to submit and the queue is idle.
                AccountsTests.TickUntil(game, () => !user.userEvents.StillHasScoresToSubmitToServer() && AccountsTests.QueueIsIdle());

                bool started;
                game.GetMyScoreFromServer("spring-cup", out started);
                Assert.True(started);
                game.GetMyScoreFromServer("autumn-cup", out started);
                // Only the second board is waited for; the test relies on the spring-cup query,
                // queued first, having finished by then.
                AccountsTests.TickUntil(game, () => user.livestats.GetThisLeaderboard("autumn-cup", false) != null);

                LeaderboardEntry spring = user.livestats.GetMyScoreFromThisLeaderBoard(user, "spring-cup", false);
                LeaderboardEntry autumn = user.livestats.GetMyScoreFromThisLeaderBoard(user, "autumn-cup", false);
                Assert.Equal(("Ada", 70, 2), (spring.DisplayName, spring.Score, spring.Rank));
                Assert.Equal(("Ada", 40, 1), (autumn.DisplayName, autumn.Score, autumn.Rank));
                LeaderboardScores board = user.livestats.GetThisLeaderboard("spring-cup", false);
                // Without a range, only the player's own entry comes back.
                Assert.Single(board.returnedscores);

                // Asking with 1 adds one entry above and one below Ada (ranks 1 and 3) to the same
                // board object, which grows to three entries.
                game.GetMyScoreFromServer("spring-cup", out started, 1);
                AccountsTests.TickUntil(game, () => board.returnedscores.Count == 3 && AccountsTests.QueueIsIdle());
                Assert.Equal(new[] { 1, 2, 3 }, board.returnedscores.Select(x => x.Rank));
            }
        }

        [Fact]
        public void ClanEventScoresOfTwoMembers_SumToTheClansScore_ReadAsTheOwnClanAndByRank()
        {
            PartyType clan = PartyTypes.SocialTypeToParty(AccountsTests.GameSocial);
            using (TestServer server = TestServer.Start("clan-cup=" + clan))
            {
                string clanID;
                SocialManagerMain ann = PartiesTests.AnnWithClan(out clanID);
                SocialManagerMain bob = AccountsTests.NewPlayer("Bob");
                // Bob joins Ann's clan by its id before any score is sent.
                PartiesTests.Do(bob, user => user.JoinParty(clan, clanID));
                PostEvent("clan-cup");
                // The players fetch, score and submit one after the other, since the query queue
                // is static.
                foreach ((SocialManagerMain game, int score) in new[] { (ann, 50), (bob, 20) })
                {
                    UserData user = game.GetUser();
                    FetchEvents(game, 1);
                    user.AddScoreTouserEvents(score, "clan-cup");
                    user.userEvents.SubmitNewScoresToServer(user);
                    AccountsTests.TickUntil(game, () => !user.userEvents.StillHasScoresToSubmitToServer() && AccountsTests.QueueIsIdle());
                }

                // Ann asks for her own clan's score and Bob asks for rank 1; both must read the
                // same single clan entry.
                ann.GetMyClanScoreFromServer("clan-cup", ann.GetUser(), clan);
                AccountsTests.TickUntil(ann, () => ann.GetUser().livestats.GetThisLeaderboard("clan-cup", true) != null);
                bob.GetClanScoreByRank("clan-cup", 1);
                AccountsTests.TickUntil(bob, () => bob.GetUser().livestats.GetThisLeaderboard("clan-cup", true) != null);
                foreach (SocialManagerMain game in new[] { ann, bob })
                {
                    LeaderboardEntry entry = Assert.Single(game.GetUser().livestats.GetThisLeaderboard("clan-cup", true).returnedscores);
                    // The entry's id is the clan id without its prefix, and its score is 50 + 20 =
                    // 70.
                    Assert.Equal((PartyTypes.StripPrepend(clanID), 70), (entry.PIXID, entry.Score));
                }
            }
        }

        [Fact]
        public void GetScoresByRank_ReturnsEntriesFromTheRankAskedFor()
        {
            using (TestServer server = TestServer.Start())
            {
                SocialManagerMain game = RegisteredGame();
                UserData user = game.GetUser();
                SubmitScore("spring-cup", "PIX|p1", 99);
                SubmitScore("spring-cup", "PIX|p2", 98);
                // p1 99, p2 98 and p3 10 give ranks 1, 2 and 3 on spring-cup.
                SubmitScore("spring-cup", "PIX|p3", 10);

                // Ranks from 1 with a count of 2 bring p1 and p2.
                game.GetScoresByRank("spring-cup", 1, 2);
                AccountsTests.TickUntil(game, () => user.livestats.GetThisLeaderboard("spring-cup", false) != null);
                List<LeaderboardEntry> entries = user.livestats.GetThisLeaderboard("spring-cup", false).returnedscores;
                Assert.Equal(new[] { 1, 2 }, entries.Select(x => x.Rank));

                // Asking from rank 3 adds p3 to the same list object, which grows from 2 to 3
                // entries.
                game.GetScoresByRank("spring-cup", 3);
                AccountsTests.TickUntil(game, () => entries.Count == 3 && AccountsTests.QueueIsIdle());
                // The stored ids lack the PIX| prefix the scores were sent with.
                Assert.Equal(new[] { "p1", "p2", "p3" }, entries.Select(x => x.PIXID));

                // The two asked while the first runs both follow it.
                SubmitScore("autumn-cup", "PIX|p1", 5);
                SubmitScore("winter-cup", "PIX|p1", 7);
                foreach (string cup in new[] { "summer-cup", "autumn-cup", "winter-cup" })
                    game.GetScoresByRank(cup, 1);
                // Waiting for winter-cup, the last one queued, means the queries before it have
                // run.
                AccountsTests.TickUntil(game, () => user.livestats.GetThisLeaderboard("winter-cup", false) != null);
                // The board holds p1's 7, which was submitted only to winter-cup.
                Assert.Equal(7, user.livestats.GetThisLeaderboard("winter-cup", false).returnedscores[0].Score);
            }
        }

        [Fact]
        public void ServerLeaderboardReplies_FeedLivestats()
        {
            using (TestServer server = TestServer.Start())
            {
                SocialManagerMain game = RegisteredGame();
                UserData user = game.GetUser();
                string pixID = AccountsTests.PixID(game);
                // Bob's 50 sits on the server's leaderboard before Ada adds hers.
                TestServer.Request<AddOrUpdateLeaderboardResponse, AddOrUpdateLeaderboard>(new AddOrUpdateLeaderboard { i = "bob", n = "Bob", s = 50, c = "" });

                // The queries object is bound to Ada's UserData, so its replies land in her
                // livestats.
                SocialSereverQueries queries = new SocialSereverQueries { user = user };
                queries.ServerCallAddOrUpdateLeaderboard(pixID, "Ada", 30, "");
                AccountsTests.TickUntil(game, () => user.livestats.GetThisLeaderboard(SocialSereverQueries.ServerLeaderboardUID, false) != null);
                LeaderboardScores board = user.livestats.GetThisLeaderboard(SocialSereverQueries.ServerLeaderboardUID, false);
                // Ada's 30 ranks 2 behind Bob's 50, and it is stored under ServerLeaderboardUID.
                Assert.Equal(("Ada", 30, 2), (board.returnedscores[0].DisplayName, board.returnedscores[0].Score, board.returnedscores[0].Rank));

                // A world board of up to 10 entries from 0, with no ids listed, refills the same
                // board object with both players, Bob first.
                queries.ServerCallGetLeaderboard(pixID, 10, 0, LeaderboardType.World, new List<string>());
                AccountsTests.TickUntil(game, () => board.returnedscores.Count == 2);
                Assert.Equal(new[] { "bob", pixID }, board.returnedscores.Select(x => x.PIXID));
            }
        }

        [Fact]
        public void CloudSave_LoadsBackEqual_AndALoadWithNothingStoredEndsInItsError()
        {
            using (TestServer server = TestServer.Start())
            {
                SocialManagerMain game = RegisteredGame();
                string pixID = AccountsTests.PixID(game);

                bool started;
                CloudSaveManager.TryToLoadFromCloudSave(SocialType.SELVANEX, out started, pixID);
                // A load is started before anything has been saved for this player.
                Assert.True(started);
                AccountsTests.TickUntil(game, () => CloudSaveManager.cloudesavestate != CloudSaveState.LoadingFromCloud);
                // Nothing stored yet, so the load ends in the empty-string error state.
                Assert.Equal(CloudSaveState.Error_StringNullOrEmpty, CloudSaveManager.cloudesavestate);

                CloudSaveManager.TryToSaveToCloud(SocialType.SELVANEX, out started, pixID, "level 3;gold 40");
                AccountsTests.TickUntil(game, () => CloudSaveManager.cloudesavestate != CloudSaveState.SavingToCloud);
                // The save ends in the success state before the load below.
                Assert.Equal(CloudSaveState.Saving_SaveSuccess, CloudSaveManager.cloudesavestate);

                CloudSaveManager.TryToLoadFromCloudSave(SocialType.SELVANEX, out started, pixID);
                AccountsTests.TickUntil(game, () => CloudSaveManager.cloudesavestate != CloudSaveState.LoadingFromCloud);
                Assert.Equal(CloudSaveState.Loading_Success, CloudSaveManager.cloudesavestate);
                // The loaded string equals the one saved, character for character.
                Assert.Equal("level 3;gold 40", CloudSaveManager.LastLoadedCLoudSave);
            }
        }
    }
}
