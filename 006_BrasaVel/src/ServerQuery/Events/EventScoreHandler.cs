/*
 * Queues event scores for the server, sends them, and fetches leaderboard pages, with static state
 * shared by both flows. CheckScoresToSubmit merges incoming scores into the queue. SubmitScoresNow
 * snapshots the queue, sends one request per score and counts the replies. Once all replies are
 * in, UpdateEventScoreHandler reports the batch and drops the queued entries that were sent
 * unchanged. GetScoreNow sends one rank request whose reply ServerGotScores collects, and
 * UpdateGetScores hands the collected entries to the user's live stats. Both flows use the same
 * IsWaiting and error fields, so a submission and a score fetch must not overlap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Spring.Comms.Core.GameEvents;


namespace BrasaVel.ServerQuery.Events
{
    class EventScoreHandler
    {
        /// <summary>
        /// The pending queue; an entry leaves it only when a successful submission has sent its
        /// current score.
        /// </summary>
        internal static List<EventScoreInfo> ScoresToSubmit = new List<EventScoreInfo>();
        internal static List<EventScoreInfo> TheseScoresAreSubmitting;
        static bool IsWaiting = false;
        static int RepliesToCome;
        static BrasaVel.Server.ServerRequestErrorType error;
        static List<ScoreEntry> returnedscores = new List<ScoreEntry>();

        internal static void CheckScoresToSubmit(List<EventScoreInfo> _ScoresToSubmit, bool IsSubmittingScoresNow)
        {
            for (int i = 0; i < _ScoresToSubmit.Count; i++)
            {
                bool FoundMatch = false;
                for (int j = 0; j < ScoresToSubmit.Count; j++)
                {
                    if (ScoresToSubmit[j].EventUID == _ScoresToSubmit[i].EventUID)
                    {
                        // With no submission running, a changed score overwrites the queued one.
                        // During a submission it is appended instead, leaving the sent entry
                        // untouched. For example, queued E1=50 and incoming E1=70 give two
                        // entries; after a successful reply only the 50 is removed, so 70 is sent
                        // next time.
                        if (ScoresToSubmit[j].Score != _ScoresToSubmit[i].Score)
                        {
                            if (!IsSubmittingScoresNow)
                            {
                                ScoresToSubmit[j].Score = _ScoresToSubmit[i].Score;
                                FoundMatch = true;
                            }
                        }
                        else if (ScoresToSubmit[j].Score == _ScoresToSubmit[i].Score)
                        {
                            FoundMatch = true;
                        }
                    }
                }

                if (!FoundMatch)
                {
                    ScoresToSubmit.Add(_ScoresToSubmit[i]);
                }
            }
        }

        internal static void SubmitScoresNow(UserData user)
        {
            List<SubmitScoreRequest> ScoreToSend = new List<SubmitScoreRequest>();
            TheseScoresAreSubmitting = new List<EventScoreInfo>();
            for (int i = 0; i < ScoresToSubmit.Count; i++)
            {
                // Copies each entry, so later changes to the queue do not alter the record of what
                // was sent.
                TheseScoresAreSubmitting.Add(new EventScoreInfo(ScoresToSubmit[i].EventUID, ScoresToSubmit[i].Score, ScoresToSubmit[i].PixIDOfOwner, ScoresToSubmit[i].ClanID));
                SubmitScoreRequest rs = new SubmitScoreRequest();
                rs.EventUID = ScoresToSubmit[i].EventUID;
                rs.Score = ScoresToSubmit[i].Score;
                rs.PIXID = ScoresToSubmit[i].PixIDOfOwner;
                rs.ClanID = ScoresToSubmit[i].ClanID;
                rs.UserName = user.GetMyDisplayNameAsString();
                ScoreToSend.Add(rs);
            }
            IsWaiting = true;
            // Every score is sent; the submission ends with the last reply, failed if any failed.
            error = BrasaVel.Server.ServerRequestErrorType.SUCCESS;
            RepliesToCome = ScoreToSend.Count();
            for (int i = 0; i < ScoreToSend.Count(); i++)
            {
                // The created object is not kept; the callback passed in is what reports back.
                DoSendScoreRequests dssr = new DoSendScoreRequests(ScoreToSend[i], ServerRespondedToSubmitScores);
            }
        }

        internal static void ServerRespondedToSubmitScores(BrasaVel.Server.ServerRequestErrorType _error)
        {
            if (_error != BrasaVel.Server.ServerRequestErrorType.SUCCESS)
            {
                error = _error;
            }
            // Only the last expected reply clears IsWaiting. With three scores sent, the third
            // reply ends the wait, and a single failure among them leaves error set to that
            // failure.
            if (--RepliesToCome == 0)
            {
                IsWaiting = false;
            }
        }

        internal static bool UpdateEventScoreHandler(UserData user)
        {
            if (!IsWaiting)
            {
                // On failure nothing is removed, so the whole batch stays queued for a later
                // submission.
                if (error == BrasaVel.Server.ServerRequestErrorType.SUCCESS)
                {
                    user.userEvents.ScoresHaveBeenSubmittedToLeaderBoard(TheseScoresAreSubmitting, user);
                    // Walks the queue backwards so that RemoveAt does not shift entries not yet
                    // checked; the break limits removal to one per index.
                    for (int i = ScoresToSubmit.Count - 1; i > -1; i--)
                    {
                        for (int j = 0; j < TheseScoresAreSubmitting.Count; j++)
                        {
                            if (TheseScoresAreSubmitting[j].EventUID == ScoresToSubmit[i].EventUID)
                            {
                                if (TheseScoresAreSubmitting[j].Score == ScoresToSubmit[i].Score)
                                {
                                    ScoresToSubmit.RemoveAt(i);
                                    break;
                                }
                            }
                        }
                    }
                    TheseScoresAreSubmitting = new List<EventScoreInfo>();
                }

                // Returns true whenever no reply is pending, whether the batch succeeded or not.
                return true;
            }
            return false;
        }




        static string LeaderBoardID;
        static bool IsgettingPlayerScoresNotClan = false;
        internal static void GetScoreNow(string _LeaderBoardUID, List<string> PIXID, bool IsGettingByPixID, int GetAbove, int GetBelow, int ForceGetThisRank = -1)
        {          
            IsWaiting = true;
            ScoreRequest rs = new ScoreRequest();
            rs.LeaderBoardUID = _LeaderBoardUID;
            rs.PixID_OrClan = PIXID;
            rs.ForceGetThisRank = ForceGetThisRank;
            rs.GetAbove = GetAbove;
            IsgettingPlayerScoresNotClan = IsGettingByPixID;
            rs.IsGettingByPixID = IsGettingByPixID;
            rs.GetBelow = GetBelow;
            LeaderBoardID = _LeaderBoardUID;
            DoGetScoreRequests dssr = new DoGetScoreRequests(rs, ServerGotScores);            
        }


        internal static void ServerGotScores(List<ScoreEntry> _returnedscores, BrasaVel.Server.ServerRequestErrorType _error)
        {
            // A failed fetch still ends the wait; returned entries are appended only on success.
            error = _error;
            IsWaiting = false;
            if (error == BrasaVel.Server.ServerRequestErrorType.SUCCESS)
            {
                for (int i = 0; i < _returnedscores.Count; i++)
                {
                    // Entries accumulate across replies until UpdateGetScores hands them over and
                    // starts a new list.
                    returnedscores.Add(_returnedscores[i]);
                }
            }
        }


        public static bool UpdateGetScores(UserData user)
        {
            if (!IsWaiting)
            {
                // The last argument is true when the request was made by clan rather than by
                // PixID.
                user.livestats.GotLeaderboard(returnedscores, LeaderBoardID, !IsgettingPlayerScoresNotClan);
                returnedscores = new List<ScoreEntry>();
                return true;
            }
            return false;
        }
    }

    public class EventScoreInfo
    {
        public EventScoreInfo(string _EventUID, int _Score, string _PixIDOfOwner,string _ClanID)
        {
            ClanID = _ClanID;
            PixIDOfOwner = _PixIDOfOwner;
            EventUID = _EventUID;
            Score = _Score;
        }

        public string EventUID, PixIDOfOwner;
        public int Score;

        public string ClanID = "";
    }
}
