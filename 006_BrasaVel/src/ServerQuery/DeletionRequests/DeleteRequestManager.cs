/*
 * Counts deletion requests sent to the server but not yet answered. Each request raises the
 * counter and each reply lowers it, whatever the reply's result. The update returns true only when
 * no requests are outstanding, and at that point it removes a sub-account's social pair from the
 * user.
 */
using Spring.Comms;

namespace BrasaVel.ServerQuery.DeletionRequests
{
    class DeleteRequestManager
    {
        /// <summary>
        /// Static, so the count covers every request in the process.
        /// </summary>
        static int TotalOustandingRequests = 0;

        public static bool UpdateDeleteRequestManager(UserData user,DeleteRequest currentdeleterequest)
        {

            if (TotalOustandingRequests == 0)
            {
                if (currentdeleterequest.typeOfDelete == TypeOfDeletion.SubAccount)
                {
                    user.socialpaircontainer.TryToDeleteThisSocial(currentdeleterequest.SubAccountID);
                }
            }
            return TotalOustandingRequests == 0;
        }


        internal static void DoDeleteRequest(TypeOfDeletion _typeOfDelete, string _PixID, string _SubAccountID)
        {
            TotalOustandingRequests++;
            SocialSereverQueries.DoDeleteRequest(DoDeleteRequestCallBack, _typeOfDelete, _PixID, _SubAccountID);

        }

        internal static void DoDeleteRequestCallBack(BrasaVel.Server.ServerRequestErrorType error)
        {
            if (error == BrasaVel.Server.ServerRequestErrorType.SUCCESS)            
            {
                TotalOustandingRequests--;
            }
            else
            {
                TotalOustandingRequests--;
            }
        }
    }
}
