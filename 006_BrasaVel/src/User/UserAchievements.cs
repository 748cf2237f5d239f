/*
 * Tracks achievement progress per platform in an array of 25 holders indexed by the SocialType
 * value, and decides which statuses still need sending to the AchievementManager. Progress enters
 * through AchievementProgressMade, which raises a pending-submit flag once an achievement is
 * earned. UpdateAchievements then sends every unsent status that is earned or partly progressed
 * and marks it as sent. ResynchAllAchievements clears that mark on earned statuses so they go out
 * again. Holders are created on demand by SetUpAchievements, and only the ones that exist are
 * saved, through GalvoVio or a BinaryWriter.
 */
using System;
using System.Collections.Generic;
using Spring.Comms;
using BrasaVel.Achievements;
using System.IO;

namespace BrasaVel.User
{
    public class UserAchievements
    {
        /// <summary>
        /// Indexed by (int)SocialType, so a type value of 25 or more falls outside the array. A
        /// null slot means no holder has been set up for that platform.
        /// </summary>
        Cheevs.AchievementHolder[] achievementsbyplatform;
        /// <summary>
        /// One flag for all platforms: an UpdateAchievements call for any platform that has a
        /// holder clears it, even if another platform still has unsent statuses.
        /// </summary>
        bool HasAchievementProgressToSubmit;

        public UserAchievements()
        {
            HasAchievementProgressToSubmit = false;
            achievementsbyplatform = new Cheevs.AchievementHolder[25];
        }

        /// <summary>
        /// Creates the holder if needed and appends blank statuses until there is one per id. For
        /// example, 3 existing statuses and 5 ids add 2, while 5 ids against 7 statuses remove
        /// none. Only the count of AchievementID is used, not the ids themselves.
        /// </summary>
        public void SetUpAchievements(List<string> AchievementID, SocialType socialtype)
        {
            if (achievementsbyplatform[(int)socialtype] == null)
            {
                achievementsbyplatform[(int)socialtype] = new Cheevs.AchievementHolder(socialtype);
            }
            //Grow the achievement status list to match the ids
            if (achievementsbyplatform[(int)socialtype].achievements.Count < AchievementID.Count)
            {
                for (int i = achievementsbyplatform[(int)socialtype].achievements.Count; i < AchievementID.Count; i++)
                {
                    achievementsbyplatform[(int)socialtype].achievements.Add(new AchievementStatus());
                }
            }
        }

        public void UpdateAchievements(SocialType socialtype, AchievementManager achievementmanager)
        {
            // Nothing is sent unless the flag was raised, even when unsent statuses exist.
            if (HasAchievementProgressToSubmit && achievementsbyplatform[(int)socialtype] != null)
            {
                HasAchievementProgressToSubmit = false;
                List<AchievementStatus> SubmitList = new List<AchievementStatus>();
                List<int> Indexes = new List<int>();
                for (int i = 0; i < achievementsbyplatform[(int)socialtype].achievements.Count; i++)
                {
                    // A status qualifies if it is unsent and either earned or above 0 progress, so
                    // partial progress is sent too. It is marked Submitted before the send, so
                    // later calls skip it unless ResynchAllAchievements clears the mark.
                    if ((achievementsbyplatform[(int)socialtype].achievements[i].Earned && !achievementsbyplatform[(int)socialtype].achievements[i].Submitted) || (achievementsbyplatform[(int)socialtype].achievements[i].ProgressAsPercent > 0f && !achievementsbyplatform[(int)socialtype].achievements[i].Submitted))
                    {
                        SubmitList.Add(achievementsbyplatform[(int)socialtype].achievements[i]);
                        // Indexes records each selected status's position and stays parallel to
                        // SubmitList for the manager.
                        Indexes.Add(i);
                        achievementsbyplatform[(int)socialtype].achievements[i].Submitted = true;
                    }
                }

                if (Indexes.Count > 0)
                {
                    achievementmanager.SubmitAchievement(SubmitList, Indexes, socialtype);
                }
            }
            return;
        }

        /// <summary>
        /// Expects the platform's holder to exist already. Only earned statuses are reset, so
        /// partial progress already sent is not sent again, and the flag is raised only if at least
        /// one earned status exists.
        /// </summary>
        public void ResynchAllAchievements(SocialType socialtype, AchievementManager achievementmanager)
        {
            if (achievementsbyplatform[(int)socialtype].achievements != null)
            {
                for (int i = 0; i < achievementsbyplatform[(int)socialtype].achievements.Count; i++)
                {
                    if (achievementsbyplatform[(int)socialtype].achievements[i].Earned)
                    {
                        achievementsbyplatform[(int)socialtype].achievements[i].Submitted = false;
                        HasAchievementProgressToSubmit = true;
                    }
                }
            }
        }

        public int GetTotalAchievements(SocialType socialtype)
        {
            if (achievementsbyplatform[(int)socialtype] != null)
            {
                return achievementsbyplatform[(int)socialtype].achievements.Count;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// The platform's holder must exist, and Index must lie within its status list.
        /// </summary>
        public bool GetAchievementStatus(int Index, SocialType socialtype)
        {
            return (achievementsbyplatform[(int)socialtype].achievements != null && achievementsbyplatform[(int)socialtype].achievements[Index].Earned);
        }

        /// <summary>
        /// Progress stays 0 whenever the status list is missing.
        /// </summary>
        public bool GetAchievementStatus(int Index, SocialType socialtype, out float Progress)
        {
            Progress = 0;
            if (achievementsbyplatform[(int)socialtype].achievements != null)
            {
                Progress = achievementsbyplatform[(int)socialtype].achievements[Index].ProgressAsPercent;
                return achievementsbyplatform[(int)socialtype].achievements[Index].Earned;

            }
            return (false);
        }

        /// <summary>
        /// Sets progress on this platform's achievement and marks progress to submit when it is earned
        /// </summary>
        /// <param name="Index"></param>
        /// <param name="Progress"></param>
        /// <returns></returns>
        public bool AchievementProgressMade(int Index, float Progress, SocialType socialtype, AchievementManager achievementmanager, int IntProgress = -1)
        {
            // STTotal is rejected, as is a platform with no holder.
            if(socialtype != SocialType.STTotal)
            {
                if(achievementsbyplatform[(int)socialtype] == null)
                {
                    return (false);
                }
                bool Earned = false;
                if (achievementsbyplatform[(int)socialtype].achievements != null)
                {
                        // An index past the end grows the list to the count the manager reports.
                        // For example, 4 statuses, Index 6 and a reported 10 add six statuses, and
                        // index 6 is then set. If the reported count still does not reach Index,
                        // the next check fails and false is returned.
                        if (Index >= achievementsbyplatform[(int)socialtype].achievements.Count)
                        {
                            int TargetNum = achievementmanager.GetNumberOfAchievementsForThisPlatform(socialtype);
                            for (int i = achievementsbyplatform[(int)socialtype].achievements.Count; i < (TargetNum); i++)
                            {
                                achievementsbyplatform[(int)socialtype].achievements.Add(new AchievementStatus());
                            }
                        }
                        if(Index < achievementsbyplatform[(int)socialtype].achievements.Count)
                        { 
                            // SetProgress returns whether the achievement is now earned, and only
                            // then is the submit flag raised. Progress without earning therefore
                            // waits until some achievement is earned or a resynch raises the flag.
                            Earned = achievementsbyplatform[(int)socialtype].achievements[Index].SetProgress(Progress, IntProgress);
                            if (Earned)
                            {
                                HasAchievementProgressToSubmit = true;
                            }
                            return (Earned);
                        }
                    }
            }
            return (false);
        }


        /// <summary>
        /// Writes how many holders exist, then each holder in array order, so empty slots leave no
        /// trace. For example, holders at slots 1 and 3 write 2, then holder 1, then holder 3.
        /// </summary>
        public void SaveUserAchievements(GalvoVio.Writer writer)
        {
            int numberOfStores = 0;
            for(int i = 0; i < achievementsbyplatform.Length; i++)
            {
                if (achievementsbyplatform[i] != null)
                {
                    numberOfStores++;
                }
            }
            writer.WriteInt("a", numberOfStores);
            for (int i = 0; i < achievementsbyplatform.Length; i++)
            {
                if (achievementsbyplatform[i] != null)
                {
                    achievementsbyplatform[i].SaveAchievementHolder(writer);
                }
            }
        }

        public void SaveUserAchievements(BinaryWriter binarywriter)
        {
            int numberOfStores = 0;
            for(int i = 0; i < achievementsbyplatform.Length; i++)
            {
                if (achievementsbyplatform[i] != null)
                {
                    numberOfStores++;
                }
            }
            binarywriter.Write(numberOfStores);
            for (int i = 0; i < achievementsbyplatform.Length; i++)
            {
                if (achievementsbyplatform[i] != null)
                {
                    achievementsbyplatform[i].SaveAchievementHolder(binarywriter);
                }
            }
        }

        /// <summary>
        /// Each holder is built with STTotal, then reads its own platform from the data, and that
        /// platform picks its slot. A later holder with the same platform replaces an earlier one,
        /// and slots absent from the save keep whatever they held.
        /// </summary>
        public void LoadUserAchievements(GalvoVio.Reader reader, int VersionNumberFromSave)
        {
            int totalOfSaves = 0;
            reader.ReadInt("a", ref totalOfSaves);
            for (int i = 0; i < totalOfSaves; i++)
            {
                Cheevs.AchievementHolder tmp = new Cheevs.AchievementHolder(SocialType.STTotal);
                tmp.LoadAchievementHolder(reader, VersionNumberFromSave);
                achievementsbyplatform[(int)tmp.socialtype] = tmp;
            }
        }

        /// <summary>
        /// BinaryReader counterpart of the load above; the holders must have been written by the
        /// BinaryWriter save for the stream to line up.
        /// </summary>
        public void LoadUserAchievements(BinaryReader binaryreader, int VersionNumberFromSave)
        {
            int totalOfSaves = 0;
            totalOfSaves = binaryreader.ReadInt32();
            for (int i = 0; i < totalOfSaves; i++)
            {
                Cheevs.AchievementHolder tmp = new Cheevs.AchievementHolder(SocialType.STTotal);
                tmp.LoadAchievementHolder(binaryreader, VersionNumberFromSave);
                achievementsbyplatform[(int)tmp.socialtype] = tmp;
            }
        }

    }
}
