/*
 * Holds leaderboard result types and a queue of score query parameters.
 * PendingScoreQueryHolder.AddThis compares new parameters with every queued getScoreParams through
 * IsDuplicate and appends them only when none matches. getAndRemoveEntry hands entries back first
 * in, first out, and returns null once the queue is empty.
 */
using System;
using System.Collections.Generic;
using Spring.Comms;
using Spring.DataBinding.Data;
using Spring.DataBinding;
using BrasaVel.Server;
using Spring.Comms.Response;

namespace BrasaVel.ServerQuery.Leaderboard
{
    public class AddOrUpdateLeaderboardRequestResponse
    {
        public ServerRequestErrorType error;
    }

    public class GetLeaderboardRequestResponse
    {
        public ServerRequestErrorType error;
        public List<BaseBoardEntry> entries;
    }

    class getScoreParams
    {

        public string LeaderBoardUID;
        public System.Collections.Generic.List<string> PixID_OrClanID;
        public bool IsGettingByPixID;
        public int GetThisManyBelowAndAbove;
        /// <summary>
        /// Defaults to -1 when not given, and counts in the duplicate check like the other fields.
        /// </summary>
        public int ForceGetThisRank;
        public getScoreParams(string _LeaderBoardUID,
            System.Collections.Generic.List<string> _PixID_OrClanID,
            bool _IsGettingByPixID, int _GetThisManyBelowAndAbove,
            int _ForceGetThisRank = -1)
        {
            LeaderBoardUID = _LeaderBoardUID;
            PixID_OrClanID = _PixID_OrClanID;
            IsGettingByPixID = _IsGettingByPixID;
            GetThisManyBelowAndAbove = _GetThisManyBelowAndAbove;
            ForceGetThisRank = _ForceGetThisRank;
        }

        /// <summary>
        /// Two sets count as equal only when all four scalar fields match and both id lists hold
        /// the same strings in the same order. ["a","b"] against ["b","a"] is not a duplicate, and
        /// neither is a list of two against a list of three.
        /// </summary>
        public bool IsDuplicate(string _LeaderBoardUID,
        System.Collections.Generic.List<string> _PixID_OrClanID,
        bool _IsGettingByPixID, int _GetThisManyBelowAndAbove,
        int _ForceGetThisRank = -1)
        {

            if (LeaderBoardUID == _LeaderBoardUID &&
                IsGettingByPixID == _IsGettingByPixID &&
                GetThisManyBelowAndAbove == _GetThisManyBelowAndAbove &&
                ForceGetThisRank == _ForceGetThisRank)
            {
                if (PixID_OrClanID.Count == _PixID_OrClanID.Count)
                {
                    for (int C = 0; C < _PixID_OrClanID.Count; C++)
                    {
                        if (_PixID_OrClanID[C] != PixID_OrClanID[C])
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }
                return true;
            }
            return false;
        }
    }

    class LeaderboardEntry
    {
        public int Score;
        public string DisplayName;
        public string UserUID;
        public LeaderboardEntry(string uid, string name, int score)
        {
            DisplayName = name;
            UserUID = uid;
            Score = score;

        }
    }

    class PendingScoreQueryHolder
    {

        /// <summary>
        /// Kept in arrival order, and a set of parameters already waiting is not queued twice.
        /// </summary>
        List<getScoreParams> waitingtoSubmit = new List<getScoreParams>();
        public void AddThis(string LeaderBoardUID,
            System.Collections.Generic.List<string> PixID_OrClanID,
            bool IsGettingByPixID, int GetThisManyBelowAndAbove,
            int ForceGetThisRank = -1)
        {
            bool foundDUplicate = false;
            // Every queued entry is checked, even after a match is found.
            for (int C = 0; C < waitingtoSubmit.Count; C++)
            {
                if (waitingtoSubmit[C].IsDuplicate(LeaderBoardUID, PixID_OrClanID, IsGettingByPixID, GetThisManyBelowAndAbove, ForceGetThisRank))
                {
                    foundDUplicate = true;
                }
            }
            if (!foundDUplicate)
            {
                waitingtoSubmit.Add(new getScoreParams(LeaderBoardUID, PixID_OrClanID, IsGettingByPixID, GetThisManyBelowAndAbove, ForceGetThisRank));
            }
        }

        /// <summary>
        /// Removes from the front, so entries come out in the order they were added.
        /// </summary>
        public getScoreParams getAndRemoveEntry()
        {


            if (waitingtoSubmit.Count > 0)
            {
                getScoreParams SCOREPARAMS = waitingtoSubmit[0];
                waitingtoSubmit.RemoveAt(0);
                return SCOREPARAMS;
            }
            else
            {
                return null;
            }

        }

    }




}
