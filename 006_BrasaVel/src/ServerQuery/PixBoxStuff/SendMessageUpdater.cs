/*
 * Sends one queued message to another user and later settles it. DoSendMessageToOtherUser
 * remembers the message, marks the shared response as waiting and starts the server call.
 * UpsateSendingMessageToServer returns false until that flag is cleared. After that it removes the
 * message from the user's pending list only if the error is Success.
 */
using Spring.Comms;
using Spring.DataBinding;
using BrasaVel.Server;
using BrasaVel.User.PixBox;

namespace BrasaVel.ServerQuery.PixBoxStuff
{
    class SendMessageUpdater
    {
        public static PixBoxSendResponse response;

        static SendableMessage messagetosend;

        public static void DoSendMessageToOtherUser(SendableMessage _messagetosend)
        {
            messagetosend = _messagetosend;

            // One response object is created lazily and reused for every later send.
            if (response == null)
            {
                response = new PixBoxSendResponse();
            }

            response.IsWaitingForSever = true;

            SocialSereverQueries.TryToSendSelvanexMessageToOtherUser(messagetosend.pxmessageToSend, messagetosend.SendToThisUser);

        }

        internal static bool UpsateSendingMessageToServer(UserData user)
        {
            if (response.IsWaitingForSever)
            {
                return false;
            }
            else
            {
                // Track Sent Message
               
                if (response.error == ServerRequestErrorType.Success)
                {

                    user.pendingsandablemessages.RemoveThisMessage(messagetosend, user);
                }
            }
            return true;
        }
    }
}
