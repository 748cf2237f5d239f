/*
 * Achievement and leaderboard calls for each platform go through one AchievementManager that this
 * class creates, together with the UserData passed in. Most methods forward to the manager with a
 * SocialType. Progress, resync and per-platform updates go through the user object, which gets the
 * manager to report to. Only the Steam initializer also registers its titles on the user; for
 * Google Play and Game Center, SocialManagerMain does that step itself.
 */
using System;
using System.Collections.Generic;
using Spring.Comms;
using BrasaVel.Achievements;

namespace BrasaVel
{
    public class SocialAchievements
    {
        AchievementManager achievementmanager;
        UserData User;

        /// <summary>
        /// Each instance builds its own AchievementManager. Achievements that reach it through the
        /// user's methods all go to this one manager.
        /// </summary>
        public SocialAchievements(UserData _User)
        {
            achievementmanager = new AchievementManager();
            User = _User;
        }
        public void ResynchAllAchievements(SocialType socialtype)
        {
            User.ResynchAllAchievements(socialtype, achievementmanager);
        
        }
        public void InitializeGoogePlay(List <string> AchievemntIDs, List<string> LeaderBoards)
        {
            achievementmanager.Initilaize(SocialType.GooglePlayGames, AchievemntIDs, LeaderBoards);
        }
        public void InitializeGameCenter(List<string> AchievemntIDs, List<string> LeaderBoards)
        {
            achievementmanager.Initilaize(SocialType.GameCenter, AchievemntIDs, LeaderBoards);
        }

        /// <summary>
        /// The manager is initialized before User.SetUpAchievements, so the user's achievement list
        /// is built after the platform side knows the titles.
        /// </summary>
        public void InitializeSteamAchievementsAndLeaderBoard(List<string> AchievementTitles, List<string> LeaderBoards)
        {
            achievementmanager.Initilaize(SocialType.SteamWorks, AchievementTitles, LeaderBoards);
            User.SetUpAchievements(AchievementTitles, SocialType.SteamWorks);
        
        }
        public void AddSteamStatIdentifier(int Index, string StatIdentifier)
        {
            achievementmanager.AddSteamStatIdentifier(SocialType.SteamWorks, Index, StatIdentifier);
        }

        public bool ShowAchievements(SocialType socialtype)
        {
                return achievementmanager.ShowAchievements(socialtype);
        }

        public bool ShowLeaderboard(int LeaderboardIndex, SocialType socialtype)
        {
                return achievementmanager.ShowLeaderBoard(socialtype, LeaderboardIndex);
        }

        public void SubmitScoreToLeaderboard(int Score, int LeaderBoardIndex, SocialType socialtype) 
        {
            achievementmanager.SubmitScoreToLeaderboard(Score, LeaderBoardIndex, socialtype);
        }
        /// <summary>
        /// IntProgress defaults to -1 and is passed on unchanged with the fractional progress. The
        /// manager goes along so the user's achievement data can report through it.
        /// </summary>
        public void AchievementProgressMade(int Index, float Progress_ZeroToOne, SocialType socialtype, int IntProgress = -1)
        {
            bool success = User.Achievements.AchievementProgressMade(Index, Progress_ZeroToOne, socialtype, achievementmanager, IntProgress);

        }

        /// <summary>
        /// Updates the platforms in list order, one User.UpdateSocials call each. An empty list
        /// does nothing.
        /// </summary>
        public void UpdateSocialAchievements(List<SocialType> socialsToUpdate) 
        {
            for (int i = 0; i < socialsToUpdate.Count; i++) 
            {
                User.UpdateSocials(socialsToUpdate[i], achievementmanager);
            }
        }
        public void ResetAchievements(SocialType type)
        {
            achievementmanager.ResetAllAchievements(type);
        }

    }
}
