/*
 * Requests a page of an events leaderboard through SpringCommManager, with
 * GotEventsLeaderboardFromServer registered as the reply callback.
 */
using System.Collections.Generic;
using Spring.Comms;
using Spring.Comms.Core.GameEvents;
using BrasaVel.Server;

namespace BrasaVel.ServerQuery.Requests.Events
{
    class GetEventsLeaderboardRequestHandler
    {
        public bool GetEventsLeaderboard(EVENTLEADERBOARDTYPE leaderboardType, string pixId, int start, List<string> idsToGet,  int numEntries = 20)
        {

            // The manager takes numEntries before start, unlike this method's own parameter order.
            // The result is true only if the manager accepted the request.
            if(!SpringCommManager.Singleton.GetEventsLeaderboard(leaderboardType, pixId, numEntries, start, idsToGet, GotEventsLeaderboardFromServer))
            {
                return false;
            }
            return true;
            
        }

        public void GotEventsLeaderboardFromServer(object response)
        {

        }

    }
}
