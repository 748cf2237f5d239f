/*
 * Removes a sub-account from the user's server account in two steps. DoDeleteSubAccount remembers
 * the UID and sends the delete request, with ServerRespondedToDeleteSubAccountRequest as the
 * callback that queues each reply. UpdateSubAccountDeleteManager later drains the queue. For each
 * successful reply it drops the remembered UID from the user's pending deletions.
 */
using System.Collections.Generic;
using Spring.Comms;

namespace BrasaVel.ServerQuery.SubAccountDelete
{
    class SubAccountDeleteManager
    {
        static List<DelSAccServerResp> responses = new List<DelSAccServerResp>();

        private static string LastUIDRequestToDelete;

        /// <summary>
        /// Asks the server to take the sub-account off the user's server account; the reply comes
        /// back through ServerRespondedToDeleteSubAccountRequest.
        /// </summary>
        public static void DoDeleteSubAccount(string SubAccountUID, SocialType typetodelete, UserData user)
        {
            LastUIDRequestToDelete = SubAccountUID;
            bool HasPixID;
            // The owner is the user's pix UID prefixed with the Channel social type. The target is
            // SubAccountUID prefixed with typetodelete.
            SocialSereverQueries.DoDeleteRequest(ServerRespondedToDeleteSubAccountRequest, DeletionRequests.TypeOfDeletion.SubAccount, SocialTypes.PrependReturn(SocialType.Channel, user.GetPixUID(out HasPixID)), SocialTypes.PrependReturn(typetodelete, SubAccountUID));
        }

        public static bool UpdateSubAccountDeleteManager(UserData userdata)
        {
            // should always have responses unless server timeout
            if (responses.Count > 0)
            {
                for (int i = 0; i < responses.Count; i++)
                {
                    if (responses[i].error == Server.ServerRequestErrorType.Success)
                    {
                        // Every successful reply removes the UID stored by the latest
                        // DoDeleteSubAccount call, not a UID carried in the reply.
                        userdata.RemovePendingSubAccountForDeletion(LastUIDRequestToDelete);
                    }
                }

                responses = new List<DelSAccServerResp>();


                return true;
            }
            else
            {
                return false;
            }
        }


        public static void ServerRespondedToDeleteSubAccountRequest(Server.ServerRequestErrorType err)
        {
            responses.Add(new DelSAccServerResp(err));
        }
    }
}
