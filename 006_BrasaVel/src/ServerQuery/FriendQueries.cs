/*
 * Friend and account queries to the server. Most classes here are one-shot requests: the
 * constructor keeps the callback plus any request values the reply lacks, sends the packet, and
 * turns the reply or send failure into a result object. The friend code lookup works by polling
 * instead. GetOwnFriendCode starts a request and sets a static waiting flag, the reply handler
 * stores the response, and UpdateGetOwnFriendCodeManager, called repeatedly, writes the code into
 * the user once waiting has cleared. GhostedPixIdHandler applies a pix ID change from static
 * values on its next call.
 */
using Spring.Comms;
using BrasaVel;
using BrasaVel.AccountConflict;
using BrasaVel.Server;
using BrasaVel.ServerQuery.Friend;

namespace BrasaVel.ServerQuery
{
    class DoGetPixIDFromSubAccount
    {
        private DEL_ServerRespondedToGetPixIDFromSubAcoount delegateCallback;
        /// <summary>
        /// Kept from the request because the reply only carries the pix ID. They are echoed back in
        /// the result so the caller knows which lookup this answers.
        /// </summary>
        SocialType typeRequested;
        string originalUID;
        public DoGetPixIDFromSubAccount(Spring.DataBinding.Data.GetPixIDFromSubAccount inRequestData, DEL_ServerRespondedToGetPixIDFromSubAcoount inCallback)
        {
            delegateCallback = inCallback;
            typeRequested = (SocialType)inRequestData.t;
            originalUID = inRequestData.i;
            //we are querying for our own socialpair for this account
            DoRequest(inRequestData);
        }

        private void DoRequest(Spring.DataBinding.Data.GetPixIDFromSubAccount requestData)
        {

            bool success = Spring.Comms.SpringCommManager.Singleton.DoRequest<Spring.DataBinding.Data.GetPixIDFromSubAccountResponse, Spring.DataBinding.Data.GetPixIDFromSubAccount>(requestData, CallToDelegate, true);
            if (!success) {
                // On a send failure only the error is set. OriginalSocialType and OriginalUID stay
                // unfilled, unlike the reply path.
                GetPixIDFromSubaccountResponse response = new GetPixIDFromSubaccountResponse();
                response.error = BrasaVel.Server.ServerRequestErrorType.NoInternet;
                delegateCallback(response);
            }
        }

        private void CallToDelegate(object inResponse)
        {
            Spring.DataBinding.Data.GetPixIDFromSubAccountResponse serverResponse = inResponse as Spring.DataBinding.Data.GetPixIDFromSubAccountResponse;
            GetPixIDFromSubaccountResponse response = new GetPixIDFromSubaccountResponse();
            response.OriginalSocialType = typeRequested;
            // Passed through SocialTypes.StripPrepend so the caller gets it in the same form as
            // PixUID below.
            response.OriginalUID = SocialTypes.StripPrepend(originalUID);
            if (serverResponse == null)
            {
                Spring.DataBinding.Data.ErrorDataPacket responseError = inResponse as Spring.DataBinding.Data.ErrorDataPacket;
                // "NOT FOUND" gets its own PixID_NotFound value, so callers can tell a missing
                // account from connection trouble. An unrecognised reply object counts as
                // NoInternet.
                if (responseError == null || responseError.MsgHeadStacks[0] == "NOT CONNECTED TO INTERNET")
                { response.error = BrasaVel.Server.ServerRequestErrorType.NoInternet; }
                else if (responseError.MsgHeadStacks[0] == "NOT FOUND")
                {
                    response.error = BrasaVel.Server.ServerRequestErrorType.PixID_NotFound;
                }
                else
                { response.error = BrasaVel.Server.ServerRequestErrorType.Unassigned_None; }
            }
            else
            {
                response.PixUID = SocialTypes.StripPrepend(serverResponse.p);
                response.error = BrasaVel.Server.ServerRequestErrorType.NoError_EverythingIsGreat;
              
            }
            delegateCallback(response);
        }        
    }



    /// <summary>
    /// Both fields are static, so every instance shares one pending request and one stored reply. A
    /// second lookup started before the first is applied overwrites it.
    /// </summary>
    class GetOwnFriendCodeManager
    {
        /// <summary>
        /// Stays null until GetOwnFriendCode has run once. Because the update reads response.error
        /// whenever nothing is waiting, GetOwnFriendCode must be called before the first update.
        /// </summary>
        static BrasaVel.Server.ServerRequestResponse response;
        static bool IsWaiting = false;
 
        public void GetOwnFriendCode(UserData UserToGetCodeFor,bool forConflictRefresh = false)
        { 
            bool hasFriendCode;
            UserToGetCodeFor.GetThisSocialPair(SocialType.PIXIDFRIENDCODE, out hasFriendCode);

            //get our own sub ID
            bool hasSubAccount;
            SocialPair subaccountSocialPair = UserToGetCodeFor.GetThisSocialPair(SocialType.SUBACCOUNT, out hasSubAccount);

            // Without a sub-account nothing is sent; the request ends as failed at the next update.
            if (hasSubAccount == false)
            {
                // No request is made. The update then takes the default branch and reports a
                // failed refresh when a conflict refresh is pending.
                response = new BrasaVel.Server.ServerRequestResponse() { error = ServerRequestErrorType.Unassigned_None };
                IsWaiting = false;
                return;
            }

            // Set before the request object is built. That way a reply handled by
            // ServerResponseToGetFriendCode clears the flag rather than having it set again
            // afterwards.
            IsWaiting = true;
            //do a request
            Spring.DataBinding.Data.GetOwnFriendCode requestGetCode = new Spring.DataBinding.Data.GetOwnFriendCode();
            // The sub-account UID is sent with its SUBACCOUNT prefix added by PrependReturn.
            requestGetCode.i = SocialTypes.PrependReturn(SocialType.SUBACCOUNT, subaccountSocialPair.UID); 
            // The request object is not kept. Its reply reaches this class only through the
            // ServerResponseToGetFriendCode callback.
            DoGetOwnFriendCodeRequest getCodeRequest = new DoGetOwnFriendCodeRequest(ServerResponseToGetFriendCode, requestGetCode);
        }

        private void ServerResponseToGetFriendCode(BrasaVel.Server.ServerRequestResponse resp)
        {
            // Stores the reply for the next update to apply. Clearing IsWaiting is what lets that
            // update act.
            response = resp;
            IsWaiting = false;
        }

        /// <summary>
        /// Returns true once a reply has been applied.
        /// </summary>
        public bool UpdateGetOwnFriendCodeManager(UserData user)
        {
            // The stored response is never cleared, so each later call while idle runs the switch
            // again and returns true. The UID comparison below stops a repeat from marking the
            // user for saving again.
            if (IsWaiting == false)
            {
                switch (response.error)
                {
					case(Server.ServerRequestErrorType.NoError_EverythingIsGreat):
                        bool HasThisSocialtype;
                        SocialPair FriendCodeSocialPair = user.GetThisSocialPair(SocialType.PIXIDFRIENDCODE, out HasThisSocialtype);//get the socialpair we will be using
                        if (HasThisSocialtype)//we already have an account with this type, update it
                        {
                            // The user is marked for saving only when the server's code differs.
                            // Re-applying the same code is a no-op.
                            if (FriendCodeSocialPair.UID != response.friendCode)
                            {
                                FriendCodeSocialPair.UID = response.friendCode;
                                user.ThisUserWantsToSave = true;
                            }
                        }
                        else
                        {
                            user.ThisUserWantsToSave = true;
                            // Adds a new friend code pair with empty strings for the other text
                            // arguments, and marks the user for saving first.
                            user.AddSocialType(SocialType.PIXIDFRIENDCODE,"", response.friendCode, "", true);
                        }

                        // During an account conflict refresh, success records FriendCodeRefreshed
                        // true and any failure records false. Both paths end IsRefreshing.
                        if (AccountConflictStatus.AccountNeedsToRefreshData == true)
                        {
                            AccountConflictStatus.FriendCodeRefreshed = true;
                            AccountConflictStatus.IsRefreshing = false;
                        }
						break;
                    default:
                        //there was another type of ErROR,
                        if (AccountConflictStatus.AccountNeedsToRefreshData == true)
                        {
                            AccountConflictStatus.FriendCodeRefreshed = false;
                            AccountConflictStatus.IsRefreshing = false;
                        }
                        break;
                }
                return true;
            }
            else
                return false;
        }
    }

    /// <summary>
    /// Static mailbox: HandleNow and the two IDs are set outside this class. HandleGhostedPixId
    /// applies the change once on its next call.
    /// </summary>
    class GhostedPixIdHandler
    {
        internal static bool HandleNow = false;
        internal static string OldPixId = string.Empty;
        internal static string NewPixId = string.Empty;

        public static void HandleGhostedPixId(UserData user)
        {
            if (HandleNow)
            {
                // The flag and both IDs are reset after applying, so the same change is never
                // passed to PixIDWasChanged twice.
                HandleNow = false;
                user.PixIDWasChanged(OldPixId, NewPixId);
                OldPixId = string.Empty;
                NewPixId = string.Empty;
            }
        }
    }

    class DoGhostAccountRequest
    {
        private DEL_ServerResponseToGhostAccount delegateCallback;
        public DoGhostAccountRequest(Spring.DataBinding.Data.GhostAccount inData, DEL_ServerResponseToGhostAccount Del_Response)
        {
            delegateCallback = Del_Response;
            DoRequest(inData);
        }

        private void DoRequest(Spring.DataBinding.Data.GhostAccount inData)
        {
            bool success = Spring.Comms.SpringCommManager.Singleton.DoRequest<Spring.DataBinding.Data.GhostAccountResponse, Spring.DataBinding.Data.GhostAccount>(inData, CallToDelegate, true);
            // Any send failure is reported as NoInternet, with no check of the server connection.
            if (!success) {delegateCallback(new BrasaVel.Server.ServerRequestResponse(){error = ServerRequestErrorType.NoInternet});}
        }

        private void CallToDelegate(object inResponse)
        {
            Spring.DataBinding.Data.GhostAccountResponse serverResponse = inResponse as Spring.DataBinding.Data.GhostAccountResponse;
            BrasaVel.Server.ServerRequestResponse reportResponse = new BrasaVel.Server.ServerRequestResponse();
            if (serverResponse == null)
            {
                Spring.DataBinding.Data.ErrorDataPacket responseError = inResponse as Spring.DataBinding.Data.ErrorDataPacket;
                // This request checks for the header "NOT CONNECTED TO SERVER". Every other header
                // gives Unassigned_None, the same value as a reply with s false.
                if (responseError == null || responseError.MsgHeadStacks[0] == "NOT CONNECTED TO SERVER")
                { reportResponse.error = ServerRequestErrorType.NoInternet;}
                else { reportResponse.error = ServerRequestErrorType.Unassigned_None; }
            }
            else
            {
                if(serverResponse.s == true)//report was sent sucesffully
                  reportResponse.error =  ServerRequestErrorType.NoError_EverythingIsGreat;
                else
                    reportResponse.error = ServerRequestErrorType.Unassigned_None;
            }
            delegateCallback(reportResponse);
        }
        
    }



    class DoGetExisitngAccount
    {
        /// <summary>
        /// pixID and the requested type come from the request and are echoed in the success result.
        /// The reply itself supplies only the game ID in i.
        /// </summary>
        private DEL_ServerResponse_GetExisiting outD;
        private string pixID;
        private SocialType socialTypeRequested;
        public DoGetExisitngAccount(Spring.DataBinding.Data.GetAccount requestData, DEL_ServerResponse_GetExisiting _outdeligate)
        {
            outD = _outdeligate;
            pixID = requestData.p;//for setting in mp player manager
            socialTypeRequested = (SocialType)requestData.s;
            DoRequest(requestData);
        }

        private void DoRequest(Spring.DataBinding.Data.GetAccount requestData)
        {
            bool success = Spring.Comms.SpringCommManager.Singleton.DoRequest<Spring.DataBinding.Data.GetAccountResponse, Spring.DataBinding.Data.GetAccount>(requestData, CallToDelegate, true);
            if (!success) {outD.Invoke(new ServerRequestResponse() { error = ServerRequestErrorType.NoInternet});}
        }

        private void CallToDelegate(object inResponse)
        {
            Spring.DataBinding.Data.GetAccountResponse serverResponse = inResponse as Spring.DataBinding.Data.GetAccountResponse;
            if (serverResponse == null)
            {
                Spring.DataBinding.Data.ErrorDataPacket errorRes = inResponse as Spring.DataBinding.Data.ErrorDataPacket;
                // An unknown reply object and a NO_CONNECTION header give NoInternet, a TIMEOUT
                // header gives ServerTimeOut, and other headers give Unassigned_None.
                if (errorRes == null || errorRes.MsgHeadStacks[0] == Spring.Comms.Errors.CommsError.NO_CONNECTION)
                    { outD.Invoke(new ServerRequestResponse() { error = ServerRequestErrorType.NoInternet }); }
                else if (errorRes.MsgHeadStacks[0] == Spring.Comms.Errors.CommsError.TIMEOUT) { outD.Invoke(new ServerRequestResponse() { error = ServerRequestErrorType.ServerTimeOut }); }
                else {outD.Invoke(new ServerRequestResponse() { error = ServerRequestErrorType.Unassigned_None });}
            }
            else
            {
                // gameId is the reply's i after StripPrepend. pixId and socialType are the values
                // saved from the request.
                outD.Invoke(new ServerRequestResponse() { error = ServerRequestErrorType.NoError_EverythingIsGreat, pixId = pixID, gameId = Spring.Comms.SocialTypes.StripPrepend(serverResponse.i), socialType = socialTypeRequested});
            }
        }
    }

    /// <summary>
    /// Plain field holder for an account registration request, with no behaviour of its own.
    /// </summary>
    public class RegisterAccountRequest
    {
        public SocialType socialTypeToAdd;
        public string selvanexID;
        public string subAccountID;
        public string accessToken;
        public string displayName;
	}


    
}
