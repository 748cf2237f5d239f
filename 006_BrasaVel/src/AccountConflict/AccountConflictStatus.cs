using BrasaVel.ServerQuery;

namespace BrasaVel.AccountConflict
{
    /// <summary>
    /// State of one account conflict: the server answered with another Selvanex id than the one
    /// stored. Saving is blocked while the local account is ghosted onto the server's one; once
    /// that is resolved, the name, the friend code and the friends list are fetched again, one at a
    /// time, each from an idle server tick.
    /// </summary>
    public static class AccountConflictStatus
    {
        public static string NewSelvanexID;
        public static int GhostRetryCounter;
        public static bool AccountWasResolvedSuccesfully;
        public static bool AccountNeedsToRefreshData;
        public static bool IsRefreshing;
        public static bool DisplayNameRefreshed;
        public static bool FriendCodeRefreshed;
        public static bool FriendListRefreshed;

        public static void SetAccountConflict(string LocalPixID, string ServerReturnedPixIDWeWillSwitchTo, string FacebookID)
        {
            NewSelvanexID = ServerReturnedPixIDWeWillSwitchTo;
            AccountWasResolvedSuccesfully = false;
            DisplayNameRefreshed = false;
            FriendCodeRefreshed = false;
            FriendListRefreshed = false;
            SocialManagerMain.BlockSaveGameDuringAccountConflict = true;
            ServerQueryManager.TryToResolve_GhostConflict(LocalPixID, ServerReturnedPixIDWeWillSwitchTo, FacebookID);
        }

        /// <summary>
        /// Starts the next refresh that has not succeeded yet; the reply handlers set its flag and
        /// clear IsRefreshing, and a failed one is started again on a later call.
        /// </summary>
        public static void RefreshData(UserData user)
        {
            if (IsRefreshing)
            {
                return;
            }

            if (!DisplayNameRefreshed)
            {
                IsRefreshing = true;
                user.GetMyDisplayNameFromServer();
            }
            else if (!FriendCodeRefreshed)
            {
                IsRefreshing = true;
                user.GetOwnFriendCode(true);
            }
            else if (!FriendListRefreshed)
            {
                IsRefreshing = true;
                user.GetFriendsList();
            }
            else
            {
                AccountNeedsToRefreshData = false;
            }
        }
    }

    /// <summary>
    /// A ghost conflict waiting for ServerQueryManager to be idle.
    /// </summary>
    public class ConflictInfo
    {
        public string LocalPixID;
        public string ServerReturnedPixIDWeWillSwitchTo;
        public string CurrentFriendCode;

        public ConflictInfo(string _LocalPixID, string _ServerReturnedPixIDWeWillSwitchTo, string _CurrentFriendCode)
        {
            LocalPixID = _LocalPixID;
            ServerReturnedPixIDWeWillSwitchTo = _ServerReturnedPixIDWeWillSwitchTo;
            CurrentFriendCode = _CurrentFriendCode;
        }
    }
}
