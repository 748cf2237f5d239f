/*
 * Holds the fields of a leaderboard rank request and of one returned entry: rank, name, score and
 * PixID.
 */
using System.Collections.Generic;

namespace BrasaVel.ServerQuery.Events
{
    class ScoreRequest
    {
        public string LeaderBoardUID;
        public List<string> PixID_OrClan = new List<string>();
        public int GetAbove;
        public int GetBelow;
        /// <summary>
        /// Set to -1 when GetScoreNow is called without a forced rank.
        /// </summary>
        public int ForceGetThisRank;
        public bool IsGettingByPixID;
    }
   
    public class ScoreEntry
    {
        public ScoreEntry()
        {

        }
        public int Rank;
        public string UserName;
        public int Score;
        public string PIX_ID;
    }
}
