/*
 * Tracks achievement progress separately for each social platform, using the SocialType's int
 * value as the index into a fixed array of holders. Progress reported through
 * AchievementProgressMade sets a pending flag. UpdateAchievements later gathers every status that
 * is earned or partly done but not yet submitted, and passes those statuses with their indexes to
 * the AchievementManager. ResynchAllAchievements marks earned statuses as unsubmitted so they are
 * sent again on the next update. Saves write a count followed by only the non-null holders, and
 * loads put each holder back at the slot named by its own stored social type.
 */
using System;
using System.IO;
using System.Collections.Generic;
using GalvoVio;
using BrasaVel.User.Cheevs;

namespace BrasaVel.User
{


	public class UserAchievements
	{
		/// <summary>
		/// Has one slot per SocialType int value, so those values must stay below 24. A slot stays
		/// null until it is set up or loaded.
		/// </summary>
		AchievementHolder[] achievementsbyplatform;
		/// <summary>
		/// A single flag shared by all platforms: new progress or a resync sets it, and the next
		/// UpdateAchievements that finds a holder for its platform clears it.
		/// </summary>
		bool HasAchievementProgressToSubmit;

		public UserAchievements()
		{
			HasAchievementProgressToSubmit = false;

			achievementsbyplatform = new AchievementHolder[24];
		}



		public void SetUpAchievements(List<string> AchievementID,Spring.Comms.SocialType socialtype)

		{

			// Creates the holder on first use, then pads it with blank statuses up to the number
			// of ids given. Only the count of ids is used, and a list that is already as long or
			// longer is left alone. Example: 3 existing statuses and 5 ids add 2 statuses.
			if (achievementsbyplatform[(int)socialtype] == null) 
			{
				achievementsbyplatform[(int)socialtype] = new  AchievementHolder(socialtype);
			}

				//add any achivement statii that does not already have them.
				if (achievementsbyplatform[(int)socialtype].achievements.Count < AchievementID.Count) {
						for (int i = achievementsbyplatform[(int)socialtype].achievements.Count; i < AchievementID.Count; i++) {
								achievementsbyplatform[(int)socialtype].achievements.Add (new AchievementStatus ());
						}
				}


		}


		public void UpdateAchievements(Spring.Comms.SocialType socialtype, BrasaVel.Achievements.AchievementManager achievementmanager)
		{

			// The flag is cleared before collecting, so progress reported after this point sets it
			// again for a later pass.
			if (HasAchievementProgressToSubmit && achievementsbyplatform[(int)socialtype] != null) {
				HasAchievementProgressToSubmit = false;


				List<AchievementStatus> statustosubmit = new List<AchievementStatus> ();
				List<int> IndextoSubmit = new List<int> ();
				for (int i = 0; i < achievementsbyplatform[(int)socialtype].achievements.Count; i++) {
						// A status qualifies when it is not yet submitted and is either earned or
						// has progress above zero. The parallel index list tells the manager which
						// slot each status came from.
						if ((achievementsbyplatform[(int)socialtype].achievements [i].Earned && !achievementsbyplatform[(int)socialtype].achievements [i].Submitted) ||  (achievementsbyplatform[(int)socialtype].achievements [i].ProgressAsPercent>0 && !achievementsbyplatform[(int)socialtype].achievements [i].Submitted)) {
								statustosubmit.Add (achievementsbyplatform[(int)socialtype].achievements [i]);
								IndextoSubmit.Add (i);

						}				
				}

				if (IndextoSubmit.Count > 0) {
					
					achievementmanager.SubmitAchievement (statustosubmit, IndextoSubmit, socialtype);
				}
			}
		}

		public void ResynchAllAchievements(Spring.Comms.SocialType socialtype, BrasaVel.Achievements.AchievementManager achievementmanager)
		{
			if (achievementsbyplatform[(int)socialtype].achievements != null) {
				for (int i = 0; i < achievementsbyplatform[(int)socialtype].achievements.Count; i++) {
					if (achievementsbyplatform [(int)socialtype].achievements [i].Earned) {
						achievementsbyplatform [(int)socialtype].achievements [i].Submitted = false;
						HasAchievementProgressToSubmit = true;
					}
				}
			}
		}

		/// <summary>
		/// Returns 0 when the platform has no holder yet.
		/// </summary>
		public int GetTotalAchievements(Spring.Comms.SocialType socialtype)
		{
			if (achievementsbyplatform[(int)socialtype] != null) {
				return achievementsbyplatform[(int)socialtype].achievements.Count;
			} else {
				return 0;
			}
		}
	

		/// <summary>
		/// Expects a holder to exist for the platform and Index to fall inside its list; an index
		/// past the end throws.
		/// </summary>
		public bool GetAchievementStatus(int Index, Spring.Comms.SocialType socialtype)
		{


			if (achievementsbyplatform[(int)socialtype].achievements != null) {

				return  achievementsbyplatform[(int)socialtype].achievements [Index].Earned;
			} else {
				return false;
			}
		}

		public bool GetAchievementStatus (int Index, Spring.Comms.SocialType socialtype, out float Progress)
		{

			Progress = 0;
			if (achievementsbyplatform[(int)socialtype].achievements != null) {


				Progress = achievementsbyplatform [(int)socialtype].achievements [Index].ProgressAsPercent;
				return achievementsbyplatform [(int)socialtype].achievements [Index].Earned;

			} else {
				return false;
			}


		}


		public bool AchievementProgressMade(int Index, float Progress, Spring.Comms.SocialType socialtype, BrasaVel.Achievements.AchievementManager achievementmanager)
		{

			// Rejects None and any platform without a holder. This method never creates a holder,
			// so SetUpAchievements or a load must run first.
			if (socialtype != Spring.Comms.SocialType.None && achievementsbyplatform[(int)socialtype] != null && achievementsbyplatform[(int)socialtype].achievements != null) {



				// An index past the end grows the list to the count the manager gives for this
				// platform. Example: with 4 statuses, Index 6 and a count of 10, six blank
				// statuses are added and slot 6 is then updated. If the count is still not above
				// Index, the check below returns false.
				if (Index >= achievementsbyplatform[(int)socialtype].achievements.Count) {

					int numberneeded = achievementmanager.GetNumberForThisPlatform (socialtype);

					for (int i = achievementsbyplatform[(int)socialtype].achievements.Count; i <numberneeded; i++) {
						achievementsbyplatform[(int)socialtype].achievements.Add (new AchievementStatus ());
					}
				}


				if (Index < achievementsbyplatform [(int)socialtype].achievements.Count) {

					// SetProgress reports whether the new value beat the saved one, and only then
					// is a submit pass scheduled.
					bool ProgressWasBetterThanSaved = achievementsbyplatform [(int)socialtype].achievements [Index].SetProgress (Progress); 

					if (ProgressWasBetterThanSaved) {
						HasAchievementProgressToSubmit = true;
					}
					return ProgressWasBetterThanSaved;
				} else {
					return false;
				}

			} else {
				return false;
			}

		}



		public 	void SaveUserAchievements(Writer writer)
		{

			// The non-null holders are counted first so the count can come before them, which is
			// what the load loop reads.
			int countofachievementbyplatform = 0;
			for (int i = 0; i < achievementsbyplatform.Length; i++) {
				if (achievementsbyplatform [i] != null)
					countofachievementbyplatform++;
			}
			writer.WriteInt ("a", countofachievementbyplatform);
			for (int i = 0; i < achievementsbyplatform.Length; i++) {
				if (achievementsbyplatform [i] != null)
					achievementsbyplatform [i].SaveAchievementHolder (writer);
			}


		
		}

		public 	void SaveUserAchievements(BinaryWriter binarywriter)
		{

			int countofachievementbyplatform = 0;
			for (int i = 0; i < achievementsbyplatform.Length; i++) {
				if (achievementsbyplatform [i] != null)
					countofachievementbyplatform++;
			}
			binarywriter.Write (countofachievementbyplatform);
			for (int i = 0; i < achievementsbyplatform.Length; i++) {
				if (achievementsbyplatform [i] != null)
					achievementsbyplatform [i].SaveAchievementHolder (binarywriter);
			}
		}



		public 	void LoadUserAchievements(Reader reader, int VersionNumberFromSave)
		{

			int numberofachievementsholders = 0;
			reader.ReadInt ("a", ref numberofachievementsholders); 


			for (int i = 0; i < numberofachievementsholders; i++) {
				
				// Each holder's platform comes from its own saved data rather than from the loop
				// position, so the order of holders in the save does not matter. A later holder
				// for the same platform replaces an earlier one.
				AchievementHolder achievementholder = new AchievementHolder (Spring.Comms.SocialType.None);
				achievementholder.LoadAchievementHolder (reader, VersionNumberFromSave);
				achievementsbyplatform [(int)achievementholder.socialtype] = achievementholder;
			}

		}

		public 	void LoadUserAchievements(BinaryReader binaryreader, int VersionNumberFromSave)
		{

			int numberofachievementsholders = 0;
			numberofachievementsholders= binaryreader.ReadInt32 ();


			for (int i = 0; i < numberofachievementsholders; i++) {

				AchievementHolder achievementholder = new AchievementHolder (Spring.Comms.SocialType.None);
				achievementholder.LoadAchievementHolder (binaryreader, VersionNumberFromSave);
				achievementsbyplatform [(int)achievementholder.socialtype] = achievementholder;
			}

		}




	}

}
