/*
 * Caches leaderboard results received from a server and answers queries about them. LiveStats
 * holds two separate collections of LeaderboardScores, one for player boards and one for clan
 * boards, each keyed by leaderboard id; GotLeaderboard routes an incoming ScoreEntry list to the
 * right collection and merges it in through AddData. AddData leaves each board's entries sorted by
 * ascending rank with duplicate ranks removed, and the ranged lookup relies on that order. Player
 * entries are matched by the user's pix id, clan entries by the clan id with its party prefix
 * stripped.
 */
using BrasaVel;
using BrasaVel.ServerQuery.Events;
using System;
using System.Collections.Generic;

namespace BrasaVel.User.LStats
{
    public class LeaderboardEntry
    {
        public int Rank;
        public bool IsSelf; //Highlight if true
        public int Score;
        public string DisplayName;

        public string PIXID; //this allows us to run comparisons. 
        
        /// <summary>
        /// Overwrites every field from the server entry, so AddData can reuse an existing object
        /// when the same id comes back with a new rank or score.
        /// </summary>
        public void SetUp(ScoreEntry scoreentry)
        {
            Rank = scoreentry.Rank;
            DisplayName = scoreentry.UserName;
            Score = scoreentry.Score;
            PIXID = scoreentry.PIX_ID;
        }

        /// <summary>
        /// Comparison for List.Sort that orders by ascending rank; entries with equal rank compare
        /// as equal, and List.Sort does not keep their incoming order.
        /// </summary>
        internal static int SortThis(LeaderboardEntry A, LeaderboardEntry B)
        {
            if (A.Rank > B.Rank)
            {
                return 1;
            }
            if (A.Rank < B.Rank)
            {
                return -1;
            }
            return 0;
        }
    }

    public class LeaderboardScores
    {
        public string LeaderBoardUID;
        /// <summary>
        /// Sorted by ascending rank after each AddData call; GetRangedEntriesFromThisScoreBoard
        /// depends on that order.
        /// </summary>
        public List<LeaderboardEntry> returnedscores = new List<LeaderboardEntry>();
        

        public LeaderboardScores(string _LeaderBoardUID)
        {
            LeaderBoardUID = _LeaderBoardUID;
        }

        /// <summary>
        /// With the default AllParties the key is the user's own pix id; for any other party type
        /// the key is that party's clan id with its prefix stripped. Returns null when the id or
        /// party is not found or no entry carries that key.
        /// </summary>
        public LeaderboardEntry GetMyEntryFromThisLeaderBoard(UserData user, Spring.Comms.PartyType GetThisClan = Spring.Comms.PartyType.AllParties)
        {
            if (GetThisClan == Spring.Comms.PartyType.AllParties)
            {
                bool found;
                string PIXID = user.GetPixUID(out found);
                if (found)
                {
                    return GetEntryByPixUID(PIXID);
                }
            }
            else
            {
                bool found;
                BrasaVel.Friends.PartyList ThisParty = user.Partylists.GetThisParty(GetThisClan, out found);
                if (found && ThisParty != null)
                {
                    return GetEntryByPixUID(Spring.Comms.PartyTypes.StripPrepend(ThisParty.GetClanDescriptor().ClanID));
                }
            }
            return null;        
        }

        /// <summary>
        /// Linear search returning the first entry with this id, or null when none matches.
        /// </summary>
        public LeaderboardEntry GetEntryByPixUID(string PIXID)
        {for (int i = 0; i < returnedscores.Count; i++)
            {
                if(returnedscores[i].PIXID == PIXID)
                {
                    return returnedscores[i];
                }
            }
            return null;
        }

        /// <summary>
        /// called when we get results back from the server
        /// </summary>
        /// <param name="_returnedscores"></param>
        public void AddData(List<ScoreEntry> _returnedscores)
        {
            List<LeaderboardEntry> EntriesWeJustReceived = new List<LeaderboardEntry>();
            // A null list is ignored and leaves the board unchanged.
            if (_returnedscores == null) return;
            for (int i = 0; i < _returnedscores.Count; i++)
            {
                //this below part makes sure that we aren;t duplicating entries.
                bool found = false;
                // Every stored entry with the incoming id is refreshed in place and remembered as
                // just received; an id not yet stored is appended as a new entry.
                for (int j = 0; j < returnedscores.Count; j++)
                {
                    if (returnedscores[j].PIXID == _returnedscores[i].PIX_ID)
                    {
                        returnedscores[j].SetUp(_returnedscores[i]);
                        EntriesWeJustReceived.Add(returnedscores[j]);
                        found = true;
                    }
                }
                if (!found)
                {
                    returnedscores.Add(new LeaderboardEntry());
                    returnedscores[returnedscores.Count - 1].SetUp(_returnedscores[i]);
                    EntriesWeJustReceived.Add(returnedscores[returnedscores.Count - 1]);
                }
            }
            returnedscores.Sort(LeaderboardEntry.SortThis); // Sorted by lowest - highest rank

            // now we need to remove duplicate entries that have the same rank, prioritizing newly recevied entries.
            for (int i = returnedscores.Count - 1; i > -1; i--)
            {
                // The scan runs from the end toward the start and compares each entry with its
                // neighbour below. Example: sorted [A rank 3 old, B rank 3 just received] at i=1
                // finds B is new, so A at index 0 is removed; had the order been [B, A], A at
                // index 1 is removed instead. If both entries of a pair are new, the one at the
                // lower index is dropped.
                if (i > 0)
                {
                    if (returnedscores[i].Rank == returnedscores[i - 1].Rank)
                    {
                        if (EntriesWeJustReceived.Contains(returnedscores[i]))
                        {
                            returnedscores.RemoveAt(i - 1); // remove the older score
                        }
                        else
                        {
                            returnedscores.RemoveAt(i); // otherwise we just remove this current score as its the earlier one of the duplicates.
                        }
                        // Because an index was just removed, the scan starts again near the end of
                        // the shortened list instead of carrying on from the old position.
                        i = returnedscores.Count - 1; // we have to reset i 
                    }
                }
            }
        }

        public List<LeaderboardEntry> GetAllFriendsFromThisLeaderBaord(UserData user)
        {
            return GetAllClanMembersScoresFromThisLeaderBaord(user, Spring.Comms.PartyType.Friend);
        }

        /// <summary>
        /// Looks up each member of the user's party of this type by their SelvanexUID, skips
        /// members with no entry on this board, and returns the hits sorted by rank; when the user
        /// has no such party the list is empty.
        /// </summary>
        public List<LeaderboardEntry> GetAllClanMembersScoresFromThisLeaderBaord(UserData user, Spring.Comms.PartyType partytype)
        {
            List<LeaderboardEntry> LeaderboardEntrys = new List<LeaderboardEntry>();
            bool found;
            var ret = user.Partylists.GetThisParty(partytype, out found);
            if (found)
            {
                for (int j = 0; j < ret.partypeople.Count; j++)
                {
                    var retunr = GetEntryByPixUID(ret.partypeople[j].SelvanexUID);
                    if(retunr != null)
                    LeaderboardEntrys.Add(retunr);
                }
            }
            LeaderboardEntrys.Sort(LeaderboardEntry.SortThis);
            return LeaderboardEntrys;
        }

        /// <summary>
        /// contiguous only basically says, we only send a numberofscores worth if the results are in order without gaps. 
        ///  
        /// </summary>
        /// <param name="StartRank"></param>
        /// <param name="NumberToGet"></param>
        /// <param name="ContiguousOnly"></param>
        public List<LeaderboardEntry> GetRangedEntriesFromThisScoreBoard(int StartRank, int NumberToGet, bool ContiguousOnly)
        {
            // Scans the rank-sorted entries from the first with rank at or above StartRank.
            // Example with stored ranks 1,2,3,5,6, StartRank 2 and NumberToGet 4: contiguous mode
            // returns 2,3 and stops at 5 because 5 is not 3+1, otherwise it returns 2,3,5,6. In
            // contiguous mode, if the first rank reached is not StartRank itself the result is
            // empty.
            List<LeaderboardEntry> entriesToReturn = new List<LeaderboardEntry>();
            // -1 marks that no entry has been taken yet; after that it holds the rank of the last
            // entry taken.
            int LastEntriesRecorderRank = -1;
            for (int j = 0; j < returnedscores.Count; j++)
            {
                if (returnedscores[j].Rank >= StartRank)
                {
                    bool validEntry = false; 

                    if (LastEntriesRecorderRank == -1)
                    {
                        if (ContiguousOnly)
                        {
                            // first entry needs to be the start.
                            if (returnedscores[j].Rank == StartRank)
                            {
                                LastEntriesRecorderRank = returnedscores[j].Rank;
                                validEntry = true;
                                // first entry witll always be true in this instance
                            }
                            else
                            {
                                return entriesToReturn; // return as we aren;t contiguous.
                            }
                        }
                        else
                        {
                            // otherwise the first entry works not matter what.              
                            LastEntriesRecorderRank = returnedscores[j].Rank;
                            validEntry = true;
                            
                        }

                    }
                    else if (ContiguousOnly)
                    {
                        // these are oher entries in the sequence, we want to make sure they are in a contigious numeric sequence 
                        if (LastEntriesRecorderRank == returnedscores[j].Rank - 1)
                        {
                            validEntry = true;
                        }
                        else
                        {
                            return entriesToReturn;
                        }    
                    }
                    else
                    {
                        // otherwise this is bloody valud
                        validEntry = true;
                    }
                     

                    if (validEntry)
                    {
                        LastEntriesRecorderRank = returnedscores[j].Rank;
                        entriesToReturn.Add(returnedscores[j]);

                        // The count is checked only after an add, so a NumberToGet of zero or less
                        // never matches and every qualifying entry is returned.
                        if (entriesToReturn.Count == NumberToGet)
                        {
                            return entriesToReturn;
                            // job done. 
                        }
                       
                    }
                    
                }
            }

            return entriesToReturn;
        }
    }

    public class LiveStats
    {

        /// <summary>
        /// Player boards and clan boards are stored apart, so the same leaderboard id can appear in
        /// both.
        /// </summary>
        public List<LeaderboardScores> scoresbyleaderboard = new List<LeaderboardScores>();
        public List<LeaderboardScores> ClanScoresbyThisLeaderboard = new List<LeaderboardScores>();

        /// <summary>
        /// Set on every arrival; this class never sets it back to false.
        /// </summary>
        public bool LeaderboardsJustUpdated = false;

        public void GotLeaderboard(List<ScoreEntry> returnedscores, string LeaderboardID, bool IsClanEntry)
        {            
            LeaderboardsJustUpdated = true;
            if (IsClanEntry)
            {
                GotLEaderBoardAdder(ref ClanScoresbyThisLeaderboard, LeaderboardID, returnedscores);
            }
            else
            {
                GotLEaderBoardAdder(ref scoresbyleaderboard, LeaderboardID, returnedscores);
            }
        }

        /// <summary>
        /// Merges the results into every stored board with this id, or creates the board when none
        /// matches, so through this path each id gets one LeaderboardScores per collection.
        /// </summary>
        private void GotLEaderBoardAdder(ref List<LeaderboardScores> leaderboardScores, string LeaderboardID, List<ScoreEntry> returnedscores)
        {
            bool found = false;
            for (int i = 0; i < leaderboardScores.Count; i++)
            {
                if (leaderboardScores[i].LeaderBoardUID == LeaderboardID)
                {
                    leaderboardScores[i].AddData(returnedscores);
                    found = true;
                }
            }
            if (!found)
            {
                // then it doesnt exist so we add it.
                leaderboardScores.Add(new LeaderboardScores(LeaderboardID));
                leaderboardScores[leaderboardScores.Count - 1].AddData(returnedscores);
            }
        }

        /// <summary>
        /// Returns null when the board is missing or the key cannot be resolved; the clan case uses
        /// the user's party for this game's social type rather than a caller-chosen type.
        /// </summary>
        public LeaderboardEntry GetMyScoreFromThisLeaderBoard(UserData user, string LeaderboardUID, bool GetClanScore)
        {
            var leaderboard = GetThisLeaderboard(LeaderboardUID, GetClanScore);
            if (leaderboard != null)
            {
                if (!GetClanScore)
                {
                    bool found;
                    string SelfsID = user.GetPixUID(out found);
                    if (found)
                    {
                        return leaderboard.GetEntryByPixUID(SelfsID);
                    }

                }
                else
                {
                    bool found;
                    // The game's own clan type; the leaderboard's clan ids come without their party prefix.
                    var clan = user.Partylists.GetThisParty(Spring.Comms.PartyTypes.SocialTypeToParty(SocialManagerMain.ThisGameSocial), out found);
                    if (found)
                    {
                        return leaderboard.GetEntryByPixUID(Spring.Comms.PartyTypes.StripPrepend(clan.GetClanDescriptor().ClanID));
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Linear search of the collection chosen by the flag, returning the first board with a
        /// matching id or null.
        /// </summary>
        public LeaderboardScores GetThisLeaderboard(string LeaderboardUID, bool GetClanBoard)
        {
            if (GetClanBoard)
            {
                for (int j = 0; j < ClanScoresbyThisLeaderboard.Count; j++)
                {
                    // This means we are getting the scores from the guild.
                    if (ClanScoresbyThisLeaderboard[j].LeaderBoardUID == LeaderboardUID)
                    {
                        return ClanScoresbyThisLeaderboard[j];
                    }
                }
            }
            else
            {

                for (int j = 0; j < scoresbyleaderboard.Count; j++)
                {
                    // This means we are getting the scores for the user.
                    if (scoresbyleaderboard[j].LeaderBoardUID == LeaderboardUID)
                    {
                        return scoresbyleaderboard[j];
                    }
                }
            }
            return null;
        }


        public bool DoesMyScoreMatchMyLeaderboardEntry(string LeaderboardUID, UserData user, bool IsClanLeaderboard)
        {
            var leaderboard = GetThisLeaderboard(LeaderboardUID, IsClanLeaderboard);
            if (leaderboard == null)
            {
                return false;
            }

            bool foundId;
            // The user's own pix id is fetched even for clan boards, and the comparison below
            // still requires it to have been found.
            string myId = user.GetPixUID(out foundId);

            if (IsClanLeaderboard)
            {
                bool found;
                var clan = user.Partylists.GetThisParty(Spring.Comms.PartyTypes.SocialTypeToParty(SocialManagerMain.ThisGameSocial), out found);
                if (!found)
                {
                    return false;
                }
                // On clan boards the key becomes the stripped clan id instead of the user's id.
                myId = Spring.Comms.PartyTypes.StripPrepend(clan.GetClanDescriptor().ClanID);
            }

            if (foundId)
            {
                // True only when one stored entry has both this key and exactly the score the
                // user's event data totals for this leaderboard id.
                int myScore = user.userEvents.GetCollectiveScoreFromEventByUID(LeaderboardUID);
                for (int j = 0; j < leaderboard.returnedscores.Count; j++)
                {
                    if ((myScore == leaderboard.returnedscores[j].Score) && (leaderboard.returnedscores[j].PIXID == myId))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

    }
}
