/*
 * Holds leaderboard scores received from the server in memory, with separate lists for player
 * boards and clan boards. LiveStats.GotLeaderboard sends each batch of ScoreEntry rows to the
 * LeaderboardScores with that id, creating one when none exists. LeaderboardScores.AddData merges
 * the rows by PIX id, sorts them by rank and prunes entries whose ranks collide. Lookups find the
 * caller's own entry by the user's PIX UID, or for clans by the ClanID of the user's party.
 * DoesMyScoreMatchMyLeaderboardEntry then compares that entry's score with the locally recorded
 * event score.
 */
using BrasaVel.ServerQuery.Events;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrasaVel.User.LStats
{
    //User doesnt save / load this with their DATA as it is supposed to be "live"

    public class LeaderboardEntry
    { 
        public int Rank;
        public bool IsSelf;
        public int Score;

        public string DisplayName;

        public string PIXID;

        /// <summary>
        /// Copies rank, name, score and PIX id from a server row. IsSelf is not set here, so it
        /// keeps whatever value it had.
        /// </summary>
        public void SetUp(ScoreEntry scoreentry)
        {
            Rank = scoreentry.Rank;
            DisplayName = scoreentry.UserName;
            Score = scoreentry.Score;
            PIXID = scoreentry.PIX_ID;
        }

        /// <summary>
        /// Comparison for List.Sort that orders entries by ascending Rank, so rank 1 comes first.
        /// Equal ranks compare as 0, and List.Sort does not keep their relative order.
        /// </summary>
        internal static int SortThis(LeaderboardEntry A, LeaderboardEntry B)
        {
            if (A.Rank > B.Rank)
            {
                return 1;
            }
            else if (A.Rank == B.Rank)
            {
                return 0;
            }
            else if (A.Rank < B.Rank)
            {
                return -1;
            }

            return 0;
        }
    }
    public class LeaderboardScores
    {
        public string LeaderBoardUID;
        //This returns all the scores from a given leaderboard, should already be sorted by rank
        public List<LeaderboardEntry> returnedscores = new List<LeaderboardEntry>();
        public LeaderboardScores(string _LeaderBoardUID)
        {
            LeaderBoardUID = _LeaderBoardUID;
        }


        /// <summary>
        /// With the default PRIVATE type the lookup key is the user's own PIX UID. For any other
        /// party type the key is the ClanID of the user's party of that type, so clan boards hold
        /// clan ids in the PIXID field. Returns null when the key can't be obtained or no entry has
        /// it.
        /// </summary>
        public LeaderboardEntry GetMyEntryFromThisLeaderBoard(UserData user, Spring.Comms.PartyType GetThisClan = Spring.Comms.PartyType.PRIVATE)
        {
            
           if(GetThisClan == Spring.Comms.PartyType.PRIVATE)
            {
                var tempentry = user.GetPixUID(out bool didgetpixuid);
                if (didgetpixuid)
                {
                    return GetEntryByPixUID(tempentry);
                }
            }
           else
            {
                var tempclan = user.Partylists.GetThisParty(GetThisClan, out bool found);

                if (found)
                {
                    if (tempclan != null)
                    {
                        return GetEntryByPixUID(tempclan.GetClanDescriptor().ClanID);
                    }
                }
            }


            return null;
        }

        /// <summary>
        /// Linear search that returns the first entry whose PIXID equals the given id, or null. If
        /// an id appears twice, only the earlier one in list order is returned.
        /// </summary>
        public LeaderboardEntry GetEntryByPixUID(string PIXID)
        {
            for(int i = 0; i < returnedscores.Count; i++)
            {
                if (returnedscores[i].PIXID == PIXID)
                {
                    return returnedscores[i];
                }
            }

            return null;
        }


        /// <summary>
        /// A row whose PIX_ID matches existing entries refreshes them in place; otherwise a new
        /// entry is appended. Every touched entry is recorded in updatedentries. A null batch
        /// leaves the list untouched. Entries absent from the batch stay unless a rank clash below
        /// removes them.
        /// </summary>
        public void AddData(List<ScoreEntry> _returnedscores)
        {
            List<LeaderboardEntry> updatedentries = new List<LeaderboardEntry>();

            if(_returnedscores == null)
            {
                return;
            }

            for(int i = 0; i < _returnedscores.Count; i++)
            {
                bool found = false;
                for(int j = 0; j < returnedscores.Count; j++)
                {
                    if (returnedscores[j].PIXID == _returnedscores[i].PIX_ID)
                    {
                        returnedscores[j].SetUp(_returnedscores[i]);
                        updatedentries.Add(returnedscores[j]);
                        found = true;
                    }
                }

                if (!found)
                {
                    returnedscores.Add(new LeaderboardEntry());
                    returnedscores[returnedscores.Count - 1].SetUp(_returnedscores[i]);
                    updatedentries.Add(returnedscores[returnedscores.Count-1]);
                }
            }


            // Sorting first puts entries with equal Rank next to each other, which the backward
            // pass needs in order to spot clashes.
            returnedscores.Sort(LeaderboardEntry.SortThis);

            //We can use this selection as a good opportunity to kill any entries that dont appear in current list

            for (int i = returnedscores.Count - 1; i > -1; i--)
            {
                if (i > 0)
                {
                    // Example: after a refresh the ranks read 1, 2, 2, 3, where index 2 came in
                    // this batch and index 1 is stale. At index 2 the clash is seen, index 2 is
                    // found in updatedentries, and index 1 is removed. Had index 2 not been in the
                    // batch, index 2 itself would be removed instead.
                    if (returnedscores[i].Rank == returnedscores[i - 1].Rank)
                    {
                        //we are going to sacrifice the entry that cames in the array first
                        if (updatedentries.Contains(returnedscores[i]))
                        {
                            returnedscores.RemoveAt(i - 1);
                        }
                        else
                        {
                            returnedscores.RemoveAt(i);
                        }
                        // Resets the index because the list has shrunk by one. The loop's
                        // decrement then resumes the scan at the second-to-last position of the
                        // shorter list.
                        i = returnedscores.Count - 1;
                    }
                }
            }
        }

        public List<LeaderboardEntry> GetAllFriendsFromThisLeaderBaord(UserData user)
        {
            return GetAllClanMembersScoresFromThisLeaderBaord(user, Spring.Comms.PartyType.FRIENDS);
        }

        /// <summary>
        /// Looks up the user's party of the given type and collects the board entry for each
        /// member's Selvanex UID. Members without an entry are skipped, and a missing party yields
        /// an empty list. The result is sorted by rank afterwards because member order does not
        /// follow rank.
        /// </summary>
        public List<LeaderboardEntry> GetAllClanMembersScoresFromThisLeaderBaord(UserData user, Spring.Comms.PartyType partytype)
        {
            List<LeaderboardEntry> FriendOnly = new List<LeaderboardEntry>();


            var thislist =user.Partylists.GetThisParty(partytype, out bool didfindlist);

            if (didfindlist)
            {
                //Right now friends are ONLY selvanex, not game center etc
                for (int i = 0; i < thislist.partypeople.Count; i++)
                {
                    var leaderboardscorebyid = GetEntryByPixUID(thislist.partypeople[i].SelvanexUID);

                    if (leaderboardscorebyid != null)
                    {
                        FriendOnly.Add(leaderboardscorebyid);
                    }
                }

            }

            FriendOnly.Sort(LeaderboardEntry.SortThis);

            return FriendOnly;
        }

        /// <summary>
        /// Walks returnedscores in stored order, which AddData leaves sorted by rank, taking
        /// entries from StartRank on until NumberToGet are collected. With ContiguousOnly, the
        /// first entry taken must be exactly StartRank and each later one exactly one rank above
        /// the previous; otherwise the list built so far is returned. Example: with ranks 1, 2, 3,
        /// 5, 6, StartRank 2 and NumberToGet 10, the result is 2, 3 when contiguous and 2, 3, 5, 6
        /// otherwise.
        /// </summary>
        public List<LeaderboardEntry> GetRangedEntriesFromThisScoreBoard(int StartRank, int NumberToGet, bool ContiguousOnly)
        {
            List<LeaderboardEntry> TempScores = new List<LeaderboardEntry>();

            int last_rank_found = -1;
            for (int i = 0; i < returnedscores.Count; i++)
            {
                if (returnedscores[i].Rank >= StartRank)
                {
                    bool isvalid = false;
                    //If its the first iteration
                    if (last_rank_found == -1)
                    {
                        if (ContiguousOnly)
                        {
                            if (returnedscores[i].Rank == StartRank)
                            {
                                last_rank_found = returnedscores[i].Rank;
                                isvalid = true;
                            }
                            else
                            {
                                return TempScores;
                            }
                        }
                        else
                        {
                            last_rank_found = returnedscores[i].Rank;
                            isvalid = true;
                        }

                    }
                    else
                    {
                        if (ContiguousOnly)
                        {
                            if (last_rank_found == returnedscores[i].Rank-1)
                            {
                                isvalid = true;
                            }
                            else
                            {
                                return TempScores;
                            }
                        }
                        else
                        {
                            isvalid = true;
                        }

                    }

                    if (isvalid)
                    {
                        last_rank_found = returnedscores[i].Rank;
                        TempScores.Add(returnedscores[i]);

                        // The count is checked only after an add. A NumberToGet of zero or less
                        // therefore never matches, and every qualifying entry is returned.
                        if (TempScores.Count == NumberToGet)
                        {
                            return TempScores;
                        }
                    }
                }
            }

            return TempScores;
        }
    }

    public class LiveStats
    {
        /// <summary>
        /// Once thi sis flagged, you should check leaderboards to see if anything updated, its possible your score changed
        /// </summary>
        public bool LeaderboardsJustUpdated;
        public void  GotLeaderboard(List<ScoreEntry> returnedscores, string LeaderboardID, bool IsClanEntry)
        {
            LeaderboardsJustUpdated = true;

            if (IsClanEntry)
            {
                GotLEaderBoardAdder(ref ClanScoresbyThisLeaderboard, LeaderboardID, returnedscores);
            }
            else
            {
                GotLEaderBoardAdder(ref this.scoresbyleaderboard, LeaderboardID, returnedscores);
            }
        }

        /// <summary>
        /// Feeds the batch to every board in the list with a matching id, since the loop does not
        /// stop at the first. If none matches, a new board with that id is appended and filled.
        /// </summary>
        void GotLEaderBoardAdder(ref List<LeaderboardScores> leaderboardScores, string LeaderboardID, List<ScoreEntry> returnedscores)
        {
            bool hasexistingleaderboard = false;
            for (int i = 0; i < leaderboardScores.Count; i++)
            {
                if (leaderboardScores[i].LeaderBoardUID == LeaderboardID)
                {
                    leaderboardScores[i].AddData(returnedscores);

                    hasexistingleaderboard = true;
                }
            }

            if (!hasexistingleaderboard)
            {
                leaderboardScores.Add(new LeaderboardScores(LeaderboardID));

                leaderboardScores[leaderboardScores.Count - 1].AddData(returnedscores);
            }
        }

        //Mind as well supply this information here
        public LeaderboardEntry GetMyScoreFromThisLeaderBoard(UserData user, string LeaderboardUID, bool GetClanScore)
        {
            // Player boards are keyed by the user's PIX UID, and clan boards by the ClanID of the
            // user's CLAN party. A missing board, UID or clan gives null.
            var board = GetThisLeaderboard(LeaderboardUID, GetClanScore);

            if (board != null)
            {
                if (GetClanScore == false)
                {
                    var entry = user.GetPixUID(out bool foundUID);
                    if (foundUID)
                    {
                        return board.GetEntryByPixUID(entry);
                    }
                }
                else
                {
                    var clan = user.Partylists.GetThisParty(Spring.Comms.PartyType.CLAN, out bool found);

                    if (found)
                    {
                        return board.GetEntryByPixUID(clan.GetClanDescriptor().ClanID);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first board with the given id from the clan list or the player list, as
        /// chosen by GetClanBoard, or null when none matches.
        /// </summary>
        public LeaderboardScores GetThisLeaderboard(string LeaderboardUID, bool GetClanBoard)
        {
            if (GetClanBoard)
            {
                for (int i = 0; i < ClanScoresbyThisLeaderboard.Count; i++)
                {
                    if (ClanScoresbyThisLeaderboard[i].LeaderBoardUID == LeaderboardUID)
                    {
                        return ClanScoresbyThisLeaderboard[i];
                    }
                }
            }
            else
            {
                for (int i = 0; i < scoresbyleaderboard.Count; i++)
                {
                    if (scoresbyleaderboard[i].LeaderBoardUID == LeaderboardUID)
                    {
                        return scoresbyleaderboard[i];
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Supply this method to turn off the indication that a new score has been set, so you are not spammed
        /// </summary>
        public bool DoesMyScoreMatchMyLeaderboardEntry(string LeaderboardUID, UserData user, bool IsClanLeaderboard)
        {
            var lb = GetThisLeaderboard(LeaderboardUID, IsClanLeaderboard);

            if (lb == null)
            {
                return false;
            }

            // The key starts as the user's PIX UID and is replaced by the CLAN party's ClanID for
            // clan boards. The score check below still requires that a PIX UID was obtained.
            var entry = user.GetPixUID(out bool didGetPixUID);


            if (IsClanLeaderboard)
            {
                var clan = user.Partylists.GetThisParty(Spring.Comms.PartyType.CLAN, out bool found);

                if (found)
                {
                    entry = clan.GetClanDescriptor().ClanID;
                }
                else
                {
                    return false;
                }
            }

            if (didGetPixUID)
            {
                // Returns true only if some entry has both the key and exactly the score that user
                // events report for this board id. For example, a local 1200 against a stored 1150
                // gives false until a refreshed batch arrives.
                var localscore = user.userEvents.GetCollectiveScoreFromEventByUID(LeaderboardUID);

                for (int i = 0; i < lb.returnedscores.Count; i++)
                {
                    if (localscore == lb.returnedscores[i].Score)
                    {
                        if (lb.returnedscores[i].PIXID == entry)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        public List<LeaderboardScores> scoresbyleaderboard = new List<LeaderboardScores>();
        /// <summary>
        /// Clan leaderboards, whose entries are keyed by ClanID rather than by a player's PIX id.
        /// </summary>
        public List<LeaderboardScores> ClanScoresbyThisLeaderboard = new List<LeaderboardScores>();
    }
}
