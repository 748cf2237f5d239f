/*
 * PixBoxManager gates an inbox refresh. UpdatePixBoxManager returns early unless the comms
 * singleton reports a server connection, no update is in progress and server status is known. Once
 * more than 2000 ms have passed since the request time given to the constructor, it sets
 * IsUpdatingPixBox, which then blocks later calls. PollInboxResponse is an empty DataPacket
 * subclass.
 */
using System;

namespace BrasaVel.Inbox
{
    internal class PixBoxManager
    {
        private bool IsUpdatingPixBox;
        private bool HasServerStatus;

        private DateTime TimeLastRequested;
        private DateTime TimeLastServerRequested;

        public PixBoxManager(DateTime timeLastRequested)
        {
            IsUpdatingPixBox = false;
            HasServerStatus = false;
            TimeLastRequested = timeLastRequested;
        }

        public void UpdatePixBoxManager()
        {
            if (Spring.Comms.SpringCommManager.Singleton.ConnectedToServer == false)
            {
                return;
            }

            if (IsUpdatingPixBox)
            {
                return;
            }


            if (HasServerStatus == false)
            {
                return;
            }

            var livetime = TimeLastRequested.AddMilliseconds(2000);


            var currenttime = DateTime.Now;

            if (currenttime > livetime)
            {
                if (IsUpdatingPixBox == false)
                {
                    IsUpdatingPixBox = true;
                }
            }
        }
    }

    public class PollInboxResponse : Spring.Comms.DataPacket
    {
        public PollInboxResponse()
        {

        }
    }
}
