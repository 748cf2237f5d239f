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
    /// a game drives them through SocialManagerMain and its UserData against the stand-in server.
    /// </summary>
    [Collection(TestServer.Collection)]
    public class EventsTests
    {
        const SocialType GameSocial = SocialType.PrisonPlanet_UID;

        /// <summary>
        /// Runs the game's update, as each frame does, until inCondition holds.
        /// </summary>
        static void UpdateUntil(SocialManagerMain inGame, Func<bool> inCondition)
        {
            TestServer.PumpUntil(delegate ()
            {
                inGame.UpdateSocialManager();
                return inCondition();
            });
        }

        /// <summary>
        /// A game whose player, named Ada, has the game's own account, registered on the server.
        /// </summary>
        static SocialManagerMain RegisteredGame()
        {
            SocialManagerMain game = new SocialManagerMain(true, GameSocial, false, "save");
            UserData user = game.GetUser();
            VallidateSocialUser.VallidateAccountsForSpringUser(user, GameSocial);
            user.SetNewDisplayName("Ada");
            // INTERIM until issue 11 lands: register through a Facebook sub-account.
            user.AddSocialType(SocialType.Facebook, "Ada", "fb-" + Guid.NewGuid().ToString("N"), "fb-token");
            user.HasSubAccountToRegisterOnServer = true;
            bool registered = false;
            UpdateUntil(game, () => user.GetPixUID(out registered) != null && registered);
            return game;
        }

        /// <summary>
        /// The server opens an event when it first hears of its id.
        /// </summary>
        static void PostEvent(string inEventID)
        {
            TestServer.Request<Get_GameEventGetEventMetaFromEventID_Response, Get_GameEventGetEventMetaFromEventID>(new Get_GameEventGetEventMetaFromEventID { ID = inEventID });
        }

        /// <summary>
        /// The game asks for the events and updates until it holds inCount of them.
        /// </summary>
        static void FetchEvents(SocialManagerMain inGame, int inCount)
        {
            inGame.GetEventsFromServer();
            UpdateUntil(inGame, () => inGame.GetUser().userEvents.GetAllEvents().Count == inCount && !ServerQueryManager.GetIsRunningServerRequest());
        }

        /// <summary>
        /// A registered game that has fetched two events posted on the server.
        /// </summary>
        static SocialManagerMain GameWithTwoEvents()
        {
            SocialManagerMain game = RegisteredGame();
            PostEvent("spring-cup");
            PostEvent("autumn-cup");
            FetchEvents(game, 2);
            return game;
        }

        static void SubmitScore(string inEventID, string inPixID, int inScore)
        {
            TestServer.Request<Set_GameEventSubmitEventRequest_Response, Set_GameEventSubmitEventRequest>(new Set_GameEventSubmitEventRequest { EID = inEventID, ID = inPixID, SCORE = inScore, UNAME = inPixID, CID = "" });
        }

        static List<string> EventIDs(UserData inUser)
        {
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
                Assert.True(user.userEvents.GetAllEvents()[0].GetIsActive(DateTime.UtcNow.AddHours(1)));

                PostEvent("winter-cup");
                FetchEvents(game, 3);
                Assert.Equal(new List<string> { "autumn-cup", "spring-cup", "winter-cup" }, EventIDs(user));
                Assert.Equal(3, user.userEvents.LastEventIndexGet);
            }
        }

        [Fact]
        public void AFailedEventsFetch_EndsEmpty_AndTheNextFetchStillRuns()
        {
            using (Tests.Comms.FaultyLink link = new Tests.Comms.FaultyLink())
            {
                Environment.SetEnvironmentVariable("SPRING_COMMS_PORT", link.Port.ToString());
                TestServer.WaitUntil(() => SpringCommManager.Singleton.ConnectedToServer && link.Server.SessionsFinalized > 0);
                SocialManagerMain game = new SocialManagerMain(true, GameSocial, false, "save");
                UserData user = game.GetUser();

                link.Mode = Tests.Comms.FaultyLink.Fault.Close;
                game.GetEventsFromServer();
                UpdateUntil(game, () => !ServerQueryManager.GetIsRunningServerRequest());
                Assert.Empty(user.userEvents.GetAllEvents());
                Assert.Equal(-1, user.userEvents.LastEventIndexGet);

                TestServer.WaitUntil(() => SpringCommManager.Singleton.ConnectedToServer);
                PostEvent("spring-cup");
                FetchEvents(game, 1);
            }
        }

        [Fact]
        public void TwoScoresOfThePlayer_AreBothSubmitted_AndComeBackWithTheNameAndRanks()
        {
            using (TestServer server = TestServer.Start())
            {
                SocialManagerMain game = GameWithTwoEvents();
                UserData user = game.GetUser();
                SubmitScore("spring-cup", "PIX|bob", 90);

                user.AddScoreTouserEvents(70, "spring-cup");
                user.AddScoreTouserEvents(40, "autumn-cup");
                user.userEvents.SubmitNewScoresToServer(user);
                UpdateUntil(game, () => !user.userEvents.StillHasScoresToSubmitToServer() && !ServerQueryManager.GetIsRunningServerRequest());

                bool started;
                game.GetMyScoreFromServer("spring-cup", out started);
                Assert.True(started);
                game.GetMyScoreFromServer("autumn-cup", out started);
                UpdateUntil(game, () => user.livestats.GetThisLeaderboard("autumn-cup", false) != null);

                LeaderboardEntry spring = user.livestats.GetMyScoreFromThisLeaderBoard(user, "spring-cup", false);
                LeaderboardEntry autumn = user.livestats.GetMyScoreFromThisLeaderBoard(user, "autumn-cup", false);
                Assert.Equal(("Ada", 70, 2), (spring.DisplayName, spring.Score, spring.Rank));
                Assert.Equal(("Ada", 40, 1), (autumn.DisplayName, autumn.Score, autumn.Rank));
            }
        }

        [Fact]
        public void GetScoresByRank_ReturnsEntriesFromTheRankAskedFor_AndClansLoseTheirPartyPrefix()
        {
            using (TestServer server = TestServer.Start())
            {
                SocialManagerMain game = RegisteredGame();
                UserData user = game.GetUser();
                for (int i = 1; i <= 5; i++)
                {
                    SubmitScore("spring-cup", "PIX|p" + i, 100 - i);
                }
                TestServer.Request<Set_GameEventSubmitEventRequest_Response, Set_GameEventSubmitEventRequest>(new Set_GameEventSubmitEventRequest { EID = "spring-cup", ID = "PIX|p6", SCORE = 10, UNAME = "p6", CID = "PDIF|wolves" });

                game.GetScoresByRank("spring-cup", 3);
                UpdateUntil(game, () => user.livestats.GetThisLeaderboard("spring-cup", false) != null);

                List<LeaderboardEntry> entries = user.livestats.GetThisLeaderboard("spring-cup", false).returnedscores;
                Assert.Equal(new[] { 3, 4, 5, 6 }, entries.Select(x => x.Rank));
                Assert.Equal(new[] { "p3", "p4", "p5", "p6" }, entries.Select(x => x.PIXID));

                game.GetClanScoreByRank("spring-cup", 1, 2);
                UpdateUntil(game, () => user.livestats.GetThisLeaderboard("spring-cup", true) != null);
                Assert.Equal("wolves", Assert.Single(user.livestats.GetThisLeaderboard("spring-cup", true).returnedscores).PIXID);
            }
        }

        [Fact]
        public void ServerLeaderboardReplies_FeedLivestats()
        {
            using (TestServer server = TestServer.Start())
            {
                SocialManagerMain game = RegisteredGame();
                UserData user = game.GetUser();
                bool found;
                string pixID = user.GetPixUID(out found);
                TestServer.Request<AddOrUpdateLeaderboardResponse, AddOrUpdateLeaderboard>(new AddOrUpdateLeaderboard { i = "bob", n = "Bob", s = 50, c = "" });

                SocialSereverQueries queries = new SocialSereverQueries { user = user };
                queries.ServerCallAddOrUpdateLeaderboard(pixID, "Ada", 30, "");
                UpdateUntil(game, () => user.livestats.GetThisLeaderboard(SocialSereverQueries.ServerLeaderboardUID, false) != null);
                LeaderboardScores board = user.livestats.GetThisLeaderboard(SocialSereverQueries.ServerLeaderboardUID, false);
                Assert.Equal(("Ada", 30, 2), (board.returnedscores[0].DisplayName, board.returnedscores[0].Score, board.returnedscores[0].Rank));

                queries.ServerCallGetLeaderboard(pixID, 10, 0, LeaderboardType.World, new List<string>());
                UpdateUntil(game, () => board.returnedscores.Count == 2);
                Assert.Equal(new[] { "bob", pixID }, board.returnedscores.Select(x => x.PIXID));
            }
        }

        [Fact]
        public void CloudSave_LoadsBackEqual_AndALoadWithNothingStoredEndsInItsError()
        {
            using (TestServer server = TestServer.Start())
            {
                SocialManagerMain game = RegisteredGame();
                bool found;
                string pixID = game.GetUser().GetPixUID(out found);

                bool started;
                CloudSaveManager.TryToLoadFromCloudSave(SocialType.SELVANEX, out started, pixID);
                Assert.True(started);
                UpdateUntil(game, () => CloudSaveManager.cloudesavestate != CloudSaveState.LoadingFromCloud);
                Assert.Equal(CloudSaveState.Error_StringNullOrEmpty, CloudSaveManager.cloudesavestate);

                CloudSaveManager.TryToSaveToCloud(SocialType.SELVANEX, out started, pixID, "level 3;gold 40");
                UpdateUntil(game, () => CloudSaveManager.cloudesavestate != CloudSaveState.SavingToCloud);
                Assert.Equal(CloudSaveState.Saving_SaveSuccess, CloudSaveManager.cloudesavestate);

                CloudSaveManager.TryToLoadFromCloudSave(SocialType.SELVANEX, out started, pixID);
                UpdateUntil(game, () => CloudSaveManager.cloudesavestate != CloudSaveState.LoadingFromCloud);
                Assert.Equal(CloudSaveState.Loading_Success, CloudSaveManager.cloudesavestate);
                Assert.Equal("level 3;gold 40", CloudSaveManager.LastLoadedCLoudSave);
            }
        }
    }
}
