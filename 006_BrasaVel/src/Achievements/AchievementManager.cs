using Spring.Comms;
using BrasaVel.User;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrasaVel.Achievements
{
    public class AchievementManager
    {
        List<PlatformData> platformdata;

        public AchievementManager()
        {
            platformdata = new List<PlatformData>();
        }
        public void Initilaize(SocialType socialtype, List<string> AhcievemntIDs, List<string> LeaderBoards)
        {
            int index = GetNumberForThisPlatform(socialtype);
            if (index > -1)
            {
                platformdata[index] = new PlatformData(socialtype);
                platformdata[index].SetValues(AhcievemntIDs, LeaderBoards);
            }
            else
            {
                PlatformData newdata = new PlatformData(socialtype);
                newdata.SetValues(AhcievemntIDs, LeaderBoards);
                platformdata.Add(newdata);
            }
        }

        public int GetNumberForThisPlatform(SocialType socialtype)
        {
            int num = -1;
            for (int i = 0; i < platformdata.Count; i++)
            {
                if (platformdata[i] != null)
                {
                    if (platformdata[i].socialtype == socialtype)
                    {
                        num = i;
                        return num;
                    }
                }
            }
            return num;
        }

        /// <summary>
        /// The number of achievement ids registered for this platform, or -1 when it has none.
        /// </summary>
        public int GetNumberOfAchievementsForThisPlatform(SocialType socialtype)
        {
            int GetNumber = GetNumberForThisPlatform(socialtype);
            if (GetNumber > -1)
            {
                return platformdata[GetNumber].AchievementIentifiers.Count;
            }
            return -1;
        }
        string GetLeaderboardUIDFromIndex(int Index, SocialType socialtype)
        {
            string returned = "";

            int GetNumber = GetNumberForThisPlatform(socialtype);
            if (GetNumber > -1)
            {

                if (Index < platformdata[GetNumber].LeaderboardIdentifiers.Count)
                {
                    returned = platformdata[GetNumber].LeaderboardIdentifiers[Index];
                }
            }


            return returned;
        }

        string GetAchievementUIDFromIndex(int Index, SocialType socialtype)
        {
            string returned = "";
            int GetNumber = GetNumberForThisPlatform(socialtype);
            if (GetNumber > -1)
            {

                if (Index < platformdata[GetNumber].AchievementIentifiers.Count)
                {
                    returned = platformdata[GetNumber].AchievementIentifiers[Index];
                }
            }
            return returned;
        }




        /// <summary>
        /// Keeps the name of the stat that tracks achievement Index on this platform.
        /// </summary>
        public void AddSteamStatIdentifier(SocialType socialtype, int Index, string StatIdentifier)
        {
            int GetNumber = GetNumberForThisPlatform(socialtype);
            if (GetNumber > -1)
            {
                platformdata[GetNumber].StatIdentifiers[Index] = StatIdentifier;
            }
        }

        public void ResetAllAchievements(SocialType socialtype)
        {
            switch (socialtype)
            {
                
                case SocialType.FACEBOOK:
                    break;
                case SocialType.RMV:
                    break;
                case SocialType.GAMECENTER:
                    break;
                case SocialType.STEAM:
                    break;
                case SocialType.GAMECIRCLE:
                    break;
                case SocialType.XBOXLIVE:
                    break;
                case SocialType.GOOGLEPLAYGAMES:
                    break;
                case SocialType.GOOGLEPLAYGAMESOFFLINE:
                    break;
                case SocialType.SELVANEX:
                    break;
                case SocialType.NONE:
                    break;
                case SocialType.TWITCH:
                    break;
                default:
                    break;
            }
            
        }

        public void SubmitScoreToLeaderboard(int Score, int LeaderBoardIndex, SocialType socialtype)
        {

            switch (socialtype)
            {
                case SocialType.FACEBOOK:
                    break;
                case SocialType.RMV:
                    break;
                case SocialType.GAMECENTER:
                    break;
                case SocialType.STEAM:
                    break;
                case SocialType.GAMECIRCLE:
                    break;
                case SocialType.XBOXLIVE:
                    break;
                case SocialType.GOOGLEPLAYGAMES:
                    SocialManagerMain.playservicesmanager.SubmitScore(GetLeaderboardUIDFromIndex(LeaderBoardIndex,socialtype), Score);
                    break;
#if (__ANDROID__)

                case SocialType.GOOGLEPLAYGAMESOFFLINE:
                    break;
#endif
                case SocialType.SELVANEX:
                    break;
                case SocialType.NONE:
                    break;
                case SocialType.TWITCH:
                    break;
                default:
                    break;
            }

        }
        List<GameCenter.AchievementSubmissionData> GetAchievementsAsList(List<int> Indexes, SocialType socialtype, List<AchievementStatus> achievements)
        {
            List<GameCenter.AchievementSubmissionData> listofachievements = new List<GameCenter.AchievementSubmissionData>();
            for (int i = 0; i < achievements.Count; i++)
            {


                GameCenter.AchievementSubmissionData d = new GameCenter.AchievementSubmissionData();
                d.identifier = GetAchievementUIDFromIndex(Indexes[i], socialtype);
                d.value = achievements[i].ProgressAsPercent * 100f;
                if (d.identifier != "")
                {
                    listofachievements.Add(d);
                }

            }
            return listofachievements;
        }


        public void SubmitAchievement(List<AchievementStatus> achievements, List<int> Indexes, SocialType socialtype)
        {
            switch (socialtype)
            {
                case SocialType.FACEBOOK:
                    break;
                case SocialType.RMV:
                    break;
                case SocialType.GAMECENTER:
                    break;
                case SocialType.STEAM:
                    break;
                case SocialType.GAMECIRCLE:
                    break;
                case SocialType.XBOXLIVE:
                    break;
                case SocialType.GOOGLEPLAYGAMES:
                    SocialManagerMain.playservicesmanager.SubmitAchievementChained(GetAchievementsAsList(Indexes, socialtype, achievements));
                    break;
#if (__ANDROID__)

                case SocialType.GOOGLEPLAYGAMESOFFLINE:
                    break;
#endif
                case SocialType.SELVANEX:
                    break;
                case SocialType.NONE:
                    break;
                case SocialType.TWITCH:
                    break;
                default:
                    break;


            }
        }


        public bool ShowAchievements(SocialType socialtype)
        {
            bool DidShow = false;
            switch (socialtype)
            {
                case SocialType.NONE:
                    break;
                default:
                    int GetNum = GetNumberForThisPlatform(socialtype);
                    if (GetNum > -1)
                    {
                        DidShow = platformdata[GetNum].DisplayAchievements();
                    }
                    break;
            }
            return DidShow;
        }
        public bool ShowLeaderBoard(SocialType socialtype, int LeaderboardIndex)
        {
            bool DidShow = false;
            switch (socialtype)
            {
                case SocialType.NONE:
                    break;
                default:
                    int GetNum = GetNumberForThisPlatform(socialtype);
                    if (GetNum > -1)
                    {
                        DidShow = platformdata[GetNum].DisplayLeaderboard(LeaderboardIndex, socialtype);
                    }
                    break;
            }
            return DidShow;
        }

    }

    class PlatformData
    {
        public SocialType socialtype;
        public List<string> AchievementIentifiers;

        public List<string> LeaderboardIdentifiers;
        public Dictionary<int, string> StatIdentifiers = new Dictionary<int, string>();
        public PlatformData(SocialType _socialtype)
        {
            socialtype = _socialtype;
        }
        public void SetValues(List<string> _AchievementIentifiers, List<string> _LeaderboardIdentifiers)
        {
            AchievementIentifiers = new List<string>();
            if (_AchievementIentifiers != null)
            {
                for (int i = 0; i < _AchievementIentifiers.Count; i++)
                {
                    AchievementIentifiers.Add(_AchievementIentifiers[i]);
                }
            }

            LeaderboardIdentifiers = new List<string>();
            if (_LeaderboardIdentifiers != null)
            {
                for (int i = 0; i < _LeaderboardIdentifiers.Count; i++)
                {
                    LeaderboardIdentifiers.Add(_LeaderboardIdentifiers[i]);
                }
            }
        }
        public bool DisplayAchievements()
        {
            bool ReturnDesiredAction = false;

            if (AchievementIentifiers != null && socialtype == SocialType.GOOGLEPLAYGAMES)
            {
                ReturnDesiredAction = SocialManagerMain.playservicesmanager.ShowAchievements();
            }
            return ReturnDesiredAction;
        }

        public bool DisplayLeaderboard(int LeaderBoardID, SocialType socialtype)
        {
            bool ReturnDesiredAction = false;
            if (LeaderboardIdentifiers != null)
            {
                if (LeaderBoardID < LeaderboardIdentifiers.Count)
                {
                    switch (socialtype)
                    {
                        case SocialType.FACEBOOK:
                            break;
                        case SocialType.RMV:
                            break;
                        case SocialType.GAMECENTER:
                            break;
                        case SocialType.STEAM:
                            break;
                        case SocialType.GAMECIRCLE:
                            break;
                        case SocialType.XBOXLIVE:
                            break;
                        case SocialType.GOOGLEPLAYGAMES:
                            ReturnDesiredAction = SocialManagerMain.playservicesmanager.ShowLeaderboard(LeaderboardIdentifiers[LeaderBoardID]);
                            break;
#if (__ANDROID__)
                        case SocialType.GOOGLEPLAYGAMESOFFLINE:
                            break;
#endif

                        case SocialType.SELVANEX:
                            break;
                        case SocialType.NONE:
                            break;
                        case SocialType.TWITCH:
                            break;
                        default:
                            break;
                    }
                }
            }

            return ReturnDesiredAction;
        }

        public bool SubmitAchievement(int AcievementID, int Score = 1, int TargetScore = 1)
        {
            return SubmitAchievement(AcievementID, (float)Score / (float)TargetScore);
        }

        public bool SubmitAchievement(int AcievementID, float Percentage = 1.0f)
        {
            if (Percentage > 1.0f)
            {
                Percentage = 1.0f;
            }
            if (AchievementIentifiers != null)
            {
                if (AcievementID < AchievementIentifiers.Count)
                {
                    return true;
                }
            }
            return false;
        }

        public void SubmitScoreToLeaderBoard(int LeaderBoardID, int Score)
        {
            if (LeaderboardIdentifiers != null)
            {
                if (LeaderBoardID < LeaderboardIdentifiers.Count)
                {
                    switch (socialtype)
                    {
                        case SocialType.FACEBOOK:
                            break;
                        case SocialType.RMV:
                            break;
                        case SocialType.GAMECENTER:
                            break;
                        case SocialType.STEAM:
                            break;
                        case SocialType.GAMECIRCLE:
                            break;
                        case SocialType.XBOXLIVE:
                            break;
                        case SocialType.GOOGLEPLAYGAMES:
                            break;
#if (__ANDROID__)
                        case SocialType.GOOGLEPLAYGAMESOFFLINE:
                            break;
#endif

                        case SocialType.SELVANEX:
                            break;
                        case SocialType.NONE:
                            break;
                        case SocialType.TWITCH:
                            break;
                        default:
                            break;

                    }
                }
            }
        }
    }
}
