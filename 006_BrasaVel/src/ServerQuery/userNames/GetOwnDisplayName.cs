/*
 * Fetches the user's own display name from the server and applies it. DoGetOwnDisplayNameRequest
 * replaces the shared response with a new one marked as waiting and starts the call.
 * UpdateGetOwnDisplayName returns false while it waits, then updates the name data and the
 * account-conflict refresh state according to the error. A request must run first, because the
 * response field starts null.
 */
using BrasaVel.AccountConflict;
using Spring.Comms;
using BrasaVel.Server;

namespace BrasaVel.ServerQuery.userNames
{
    class GetOwnDisplayName
    {
        internal static ServerResponseToGetOwnDisplayName GetNameResponse;

        public static void DoGetOwnDisplayNameRequest(string pixid)
        {
            GetNameResponse = new ServerResponseToGetOwnDisplayName();
            GetNameResponse.IsWaitingForServer = true;
            SocialSereverQueries.GetPlayerDisplayName(pixid);
        }

    

        public static bool UpdateGetOwnDisplayName(UserData user)
        {

            if (GetNameResponse.IsWaitingForServer)
            {
                return false;
            }
            else
            {
                if (GetNameResponse.error == ServerRequestErrorType.Success)
                {
                    bool foundpair;
                    var pair = user.GetThisSocialPair(SocialType.SELVANEX, out foundpair);
                    // On Success the retrieved name becomes the primary display name and counts as
                    // already uploaded, and the user is flagged for saving.
                    user.socialpaircontainer.PrimaryDisplayName = GetNameResponse.DisplayNameRetrieved;
                    user.socialpaircontainer.DisplayNameHasBeenUploadedToServer = true;
                    user.ThisUserWantsToSave = true;

                    // Account conflict management
                    if (AccountConflictStatus.AccountNeedsToRefreshData)
                    {
                        AccountConflictStatus.DisplayNameRefreshed = true;
                        AccountConflictStatus.IsRefreshing = false;
                    }

                }
                else if (GetNameResponse.error == ServerRequestErrorType.NoInternet || GetNameResponse.error == ServerRequestErrorType.ServerTimeOut)
                {
                    // Account conflict management
                    if (AccountConflictStatus.AccountNeedsToRefreshData)
                    {
                        AccountConflictStatus.DisplayNameRefreshed = false;
                        AccountConflictStatus.IsRefreshing = false;
                    }

                    // For NoInternet or ServerTimeOut the name is flagged to be fetched again on
                    // startup. Any other error changes nothing, yet the method still returns true.
                    SocialManagerMain.RetrieveNameOnStartup = true;
                }
            }

            return true;
        }

    }
}
