using System.Collections.Generic;
using Spring.Comms;
using Spring.DataBinding.Data;
using BrasaVel.Server;
using BrasaVel.ServerQuery.Party;
using BrasaVel.ServerQuery.Leaderboard;

namespace BrasaVel.ServerQuery {
    internal partial class SocialSereverQueries
    {
        /// <summary>
        /// Asks for the members of the player's party of this type; the reply goes through
        /// ServerResponseToGetParty into serverreturnedparties, as the friends list does.
        /// </summary>
        internal static void ServerCall_GetParty(PartyType _partyType, string pixid, string clanid)
        {
            GetParty getargs = new GetParty();
            getargs.p = SocialTypes.PrependReturn(SocialType.Channel, pixid);
            getargs.t = (int)_partyType;
            new DoGetPartyRequest(getargs, ServerRespondedToGetParty);
        }

        /// <summary>
        /// The party reply carries no names, so each member gets an empty one; the ids lose their
        /// prefix like every other reply.
        /// </summary>
        static void ServerRespondedToGetParty(ServerRespondedToGetPartyRequest resp)
        {
            ServerRequestResponse toBeResponse = new ServerRequestResponse();
            toBeResponse.error = resp.Error;
            toBeResponse.partyType = (int)resp.Type;
            toBeResponse.pixIds = new List<string>();
            toBeResponse.friendDisplayNames = new List<string>();
            if (resp.MemberPixIDs != null)
            {
                for (int i = 0; i < resp.MemberPixIDs.Count; i++)
                {
                    toBeResponse.pixIds.Add(SocialTypes.StripPrepend(resp.MemberPixIDs[i]));
                    toBeResponse.friendDisplayNames.Add("");
                }
            }
            ServerResponseToGetParty(toBeResponse);
        }

        /// <summary>
        /// The server's leaderboard replies feed this player's livestats, under
        /// ServerLeaderboardUID; LeaderboardEntryID is the id the last entry was stored under.
        /// </summary>
        internal UserData user;
        internal const string ServerLeaderboardUID = "ServerLeaderboard";
        string LeaderboardEntryID;

        /// <summary>
        /// A stored entry is read back, so livestats gets it with its rank.
        /// </summary>
        public void ServerRespondedToAddOrUpdateLeaderboard(AddOrUpdateLeaderboardRequestResponse resp)
        {
            if (resp.error == ServerRequestErrorType.NoError_EverythingIsGreat)
                ServerCallGetLeaderboard(LeaderboardEntryID, 1, 0, LeaderboardType.Friends, new List<string>());
        }

        public void ServerRespondedToGetLeaderboard(GetLeaderboardRequestResponse resp)
        {
            if (resp.error != ServerRequestErrorType.NoError_EverythingIsGreat)
                return;
            List<BrasaVel.ServerQuery.Events.ScoreEntry> scores = new List<BrasaVel.ServerQuery.Events.ScoreEntry>();
            foreach (BaseBoardEntry entry in resp.entries)
                scores.Add(new BrasaVel.ServerQuery.Events.ScoreEntry { PIX_ID = SocialTypes.StripPrepend(entry.id), UserName = entry.name, Score = (int)entry.score, Rank = (int)entry.rank });
            user.livestats.GotLeaderboard(scores, ServerLeaderboardUID, false);
        }
    }
}
