/*
 * Polls a server inbox for the player's messages on a timer and queues outgoing messages on the
 * user. On each update, it acts only when connected to the server, when the user has a PixID, and
 * when no other server request is running. The first such pass asks for messages at once. Later
 * passes ask again only after SecondsBetweenPollingInbox seconds have passed since the last
 * request. Each request sends the Selvanex UID together with the IDs of messages already consumed.
 */
using System;
using BrasaVel.PixBox.Messages;

namespace BrasaVel.PixBox
{
    public class PixBoxManager
    {
        internal static int SecondsBetweenPollingInbox = 300;
        internal static bool PlayerJustChangedName = false;
        DateTime TimeLastRequested;
        DateTime TimeLastServerStatusRequested;
        bool HasConnected = false;
        public PixBoxManager()
        {
            // Resets the shared static interval to 300 each time a manager is built.
            SecondsBetweenPollingInbox = 300;
        }


        public void SendMessage(BrasaVel.PixBox.Messages.SendableMessageFromClient sendablemessage, UserData user)
        {
            user.pendingsandablemessages.AddSendableMessage(sendablemessage);
        }

      

        public void UpdatePixBoxManager(UserData user)
        {
            if (Spring.Comms.SpringCommManager.Singleton.ConnectedToServer )
            {
                if (user.HasPixID())
                {
                    if (!HasConnected && !ServerQuery.ServerQueryManager.IsRunningServerRequest)
                    {
                        HasConnected = true;
                        GetMesage(user);
                    }
                    else if (!ServerQuery.ServerQueryManager.IsRunningServerRequest)
                    {
                        if (DateTime.UtcNow > TimeLastServerStatusRequested)
                        {
                            GetMesage(user);
                        }                    
                    
                    }
                }
            }
        }

        private void GetMesage(UserData user)
        {
            TimeLastRequested = DateTime.UtcNow;
            TimeLastServerStatusRequested = DateTime.UtcNow;            
            // Stores the next allowed poll time, so a request made at time t allows the next one
            // only after t plus 300 seconds at the default interval.
            TimeLastServerStatusRequested = TimeLastServerStatusRequested.AddSeconds(SecondsBetweenPollingInbox);
            CheckForMessages(user); 
        }

        
        private void CheckForMessages(UserData user)
        {
            string PixID = "";
            bool HasPixID;
            SocialPair pixpair = user.GetThisSocialPair(Spring.Comms.SocialType.Selvanex, out HasPixID);
            if (HasPixID)
            {
                PixID = pixpair.UID;
            }
            else
            {
                // Clearing HasConnected makes the next update try the immediate first request
                // again.
                HasConnected = false; return;
            }

            ServerQuery.ServerQueryManager.TryToGetPixBoxMssages(PixID, user.pixmessages.ConsumedMessages_UID);
        }
    }
}
