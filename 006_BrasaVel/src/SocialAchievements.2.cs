/*
 * Wraps one AchievementManager and the UserData passed in, and forwards achievement and
 * leaderboard calls for a chosen SocialType. The Initialize methods register achievement and
 * leaderboard ID lists with the manager for each platform. For Steam it also sets up the user's
 * achievements; for Google Play and Game Center, SocialManagerMain does that step. Progress,
 * resync and update calls go through UserData, which receives the shared manager so it can push
 * changes. Show, submit and reset calls go straight to the manager.
 */
using System;
using System.Collections.Generic;
using Spring.Comms;

namespace BrasaVel
{
	public class SocialAchievements
	{
		BrasaVel.Achievements.AchievementManager achievementmanager;
		UserData User;

		public SocialAchievements( UserData _User)
		{
			achievementmanager = new Achievements.AchievementManager();
			User = _User;
		}

	
		public void ResynchAllAchievements(SocialType socialtype)
		{
			User.ResynchAllAchievements(socialtype, achievementmanager);
		}

		public void InitializeGoogePlay( List<string> AchievemntIDs, List<string> LeaderBoards)
		{
			achievementmanager.Initilaize(SocialType.GooglePlayGames, AchievemntIDs, LeaderBoards);
			
		}

		public void InitializeGameCenter( List<string> AchievemntIDs, List<string> LeaderBoards)
		{
			achievementmanager.Initilaize (SocialType.GameCenter, AchievemntIDs, LeaderBoards);
		}

		public void InitializeSteamAchievementsAndLeaderBoard( List<string> AchievementTitles, List<string> LeaderBoards)
		{
			achievementmanager.Initilaize (SocialType.Steam, AchievementTitles, LeaderBoards);
			this.User.SetUpAchievements (AchievementTitles, SocialType.Steam);
		}

		public bool ShowAchievements(SocialType socialtype)
		{
			return achievementmanager.ShowAchievements(socialtype);
		}

		public bool ShowLeaderboard( int LeaderboardIndex, SocialType socialtype)
		{
			return achievementmanager.ShowLeaderBoard (socialtype, LeaderboardIndex);
		}

		public void SubmitScoreToLeaderboard( 
			int Score,
			int LeaderBoardIndex, SocialType socialtype)
		{
			achievementmanager.SubmitScoreToLeaderboard (Score, LeaderBoardIndex, socialtype);
		}


		public void AchievementProgressMade(	int Index,
			float Progress_ZeroToOne, SocialType socialtype)
		{
			User.Achievements.AchievementProgressMade (Index, Progress_ZeroToOne, socialtype, achievementmanager);
		}
		 	

		public void UpdateSocialAchievements(List<SocialType> socialsToUpdate)
		{

			// SocialManagerMain.UpdateSocialManager calls this on each of its updates, and each
			// registered type is handed to the user together with the shared manager. An empty
			// list does nothing.
			for (int i = 0; i < socialsToUpdate.Count; i++) {

				User.UpdateSocials (socialsToUpdate [i], achievementmanager);
			}
		}

		public void ResetAchievements( SocialType type)
		{
			achievementmanager.ResetAllAchievements (type);
		}
	}
}
