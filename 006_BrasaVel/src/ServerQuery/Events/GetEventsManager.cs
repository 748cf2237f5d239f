/*
 * Requests new events from the server, starting after a given index, and passes the reply to the
 * user's events. DoTryToGetEvents sets Waiting and builds the request. Its callback stores the
 * response and clears Waiting, whatever the error type. The update then forwards the events and
 * version from the stored response and returns true once nothing is pending.
 */
using System.Collections.Generic;
using Spring.Comms.Core.GameEvents;

namespace BrasaVel.ServerQuery.Events
{
    class GetEventsManager
    {
        static bool Waiting = false;

        public delegate void Del_DidGetEventsResponse(GetEventsResponse _getEventsResponse, BrasaVel.Server.ServerRequestErrorType errortype);

        static GetEventsResponse getEventsResponse;

        internal static void DoTryToGetEvents(int LastEventsGotIndex)
        {
            Waiting = true;
            DoGetEventsRequest dger = new DoGetEventsRequest(DidGetEventsResponse, LastEventsGotIndex);
        }

        internal static void DidGetEventsResponse(GetEventsResponse _getEventsResponse, BrasaVel.Server.ServerRequestErrorType errortypr)
        {
            getEventsResponse = _getEventsResponse;
            Waiting = false;
        }




        internal static bool UpdategetEventsManager(UserData user)
        {
            if (!Waiting)
            {
                Waiting = false;

                user.userEvents.VallidateNewEventsOnGetFromServer(getEventsResponse.NewEventsReturned, getEventsResponse.ThisEventGetVersion);
             
                return true;                
            }
            return false;
        }
    }


    class GetEventsResponse
    {

        public GetEventsResponse()
        {

        }

        public int ThisEventGetVersion;
        public List<EventBase> NewEventsReturned = new List<EventBase>();
    }
}
