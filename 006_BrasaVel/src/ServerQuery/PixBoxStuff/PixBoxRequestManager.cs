/*
 * Buffers pix-message replies until the per-user update runs, then applies them. ServerResponded
 * wraps each reply in a PixBoxMessageResponse and appends it to a shared static list.
 * UpdatePixBoxRequestManager walks that list and hands received messages and server-deleted UIDs
 * to the user's pix message store. It then replaces the list with an empty one.
 */
using System.Collections.Generic;

namespace BrasaVel.ServerQuery.PixBoxStuff
{
    class PixBoxRequestManager
    {
        internal static List<PixBoxMessageResponse> serverMessageRequestResponses = new List<PixBoxMessageResponse>();

        public static bool UpdatePixBoxRequestManager(UserData user)

        {
            // should always have responses unless server timeout
            if (serverMessageRequestResponses.Count > 0)
            {

                // need to de-reverse
                for (int i = serverMessageRequestResponses.Count - 1; i >= 0; i--)
                {
                    // Walking from the last index down applies the newest reply first: with
                    // replies A, B and C queued in that order, C is handled, then B, then A.
                    // Replies whose error is not Success are skipped and are discarded along with
                    // the list.
                    if (serverMessageRequestResponses[i].error == Server.ServerRequestErrorType.Success)
                    {
                        for (int s = 0; s < serverMessageRequestResponses[i].pixmessage.Count; s++)
                        {
                            // A fresh LocalRecievedPixMessage is built from each stored one before
                            // it goes to the user's store.
                            BrasaVel.PixBox.Messages.LocalRecievedPixMessage newmessage = new PixBox.Messages.LocalRecievedPixMessage(serverMessageRequestResponses[i].pixmessage[s]);
                            user.pixmessages.GotMessageFromServer(newmessage, user);                          
                        }

                        // process any server results
                        for (int j = 0; j < serverMessageRequestResponses[i].ServerDeletedTheseMessages.Count; j++)
                        {
                            // The user's save flag is passed by reference, so consuming a UID can
                            // mark the user for saving.
                            user.pixmessages.ConsumeRecievedMessageUID(serverMessageRequestResponses[i].ServerDeletedTheseMessages[j], ref user.ThisUserWantsToSave);
                        }


                    }
                }

                // True means at least one reply was drained; false means nothing was queued.
                serverMessageRequestResponses = new List<PixBoxMessageResponse>();
                return true;
            }
            else
            {
                return false;
            }

        }

        public static void ServerResponded(List<Spring.DataBinding.Data.PixPackage> _pixmessage, Server.ServerRequestErrorType _error, List<string> DeleteTheseMessages)
        {
            serverMessageRequestResponses.Add(new PixBoxMessageResponse( _pixmessage,  _error, DeleteTheseMessages));

        }
    }
}
