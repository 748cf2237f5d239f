/*
 * Links a social sub-account by logging in with its access token through the comms manager, then
 * unpacks the login reply into a SubAccountServerResponse for the caller. The constructor keeps
 * the sub-account id and the requested social type because a successful reply echoes both back.
 * Error packets are sorted by their first header entry into ServerTimeOut, PixID_Conflict,
 * Facebook_RejectAToken or Unassigned_None. A successful reply may carry several colon-separated
 * ids with matching tokens, from which the PIX id and this game's id are picked out.
 */
using System;
using Spring.Comms;
using Spring.DataBinding;
using Spring.DataBinding.Data;
using BrasaVel.ServerQuery.SubAccounts;
using BrasaVel.Selvanex;
using BrasaVel.Server;


namespace BrasaVel.ServerQuery
{
    class DoRegisterAccount
    {

        /// <summary>
        /// Called from DoRequest when the login call is refused, and from every branch of
        /// CallToDelegate.
        /// </summary>
        SelvanexManager.DEL_ServerResponseToRegisterAccount delegateCallback;
        /// <summary>
        /// Separator between entries in the PIXID and ATOK strings of a multi-id reply.
        /// </summary>
        static char NameDelimiters = ':';

        SocialType registerSocialType;

        SocialType SocialTypeRequested;

        /// <summary>
        /// Captured before DoRequest rewrites the request's subAccountID, so the reply echoes the
        /// id exactly as the caller gave it, colons included.
        /// </summary>
        string SubAccountUID;

        public DoRegisterAccount(RegisterAccountRequest request, SelvanexManager.DEL_ServerResponseToRegisterAccount inDelegate)
        {
            this.SubAccountUID = request.subAccountID;

            SocialTypeRequested = request.socialTypeToAdd;

            this.registerSocialType = request.socialTypeToAdd;
            this.delegateCallback = inDelegate;

            DoRequest(request);
        }


        public void DoRequest(RegisterAccountRequest request)
        {

            string accessTokenForSocialAccount = request.accessToken;

            //replace the delimiter char in the sub account id
            request.subAccountID = request.subAccountID.Replace(':', '_');

            // The login goes out with the token, the social type to add, the Selvanex id and the
            // rewritten sub-account id, so "ab:cd" is sent as "ab_cd". The rewrite is made on the
            // caller's own request object.
            bool success = SpringCommManager.Singleton.LoginWithSubAccount(accessTokenForSocialAccount, request.socialTypeToAdd,
                CallToDelegate,
                request.selvanexID, request.subAccountID);

            if (!success)
            {
                SubAccountServerResponse response = new SubAccountServerResponse { error = ServerRequestErrorType.NoInternet };
                delegateCallback(response);
            }
        }

        void CallToDelegate(Object inResponse)
        {
            Sub_LoginResponse dataPacket = inResponse as Sub_LoginResponse;
            if (dataPacket == null)
            {
                ErrorDataPacket error = inResponse as ErrorDataPacket;

                // A reply of neither expected type is reported as ServerTimeOut.
                if (error == null)
                {
                    var resp = new SubAccountServerResponse() { error = ServerRequestErrorType.ServerTimeOut };
                    delegateCallback(resp);
                }
                else if (error.MsgHeadStacks == null || error.MsgHeadStacks[0] == Spring.Comms.Errors.CommsError.NO_CONNECTION || error.MsgHeadStacks[0] == Spring.Comms.Errors.CommsError.TIMEOUT)
                {
                    var resp = new SubAccountServerResponse() { error = ServerRequestErrorType.ServerTimeOut };
                    delegateCallback(resp);
                }
                else
                {
                    // The three provider variants of each login error are grouped together. Only
                    // id conflicts and a wrong access token get their own codes; every other
                    // header, listed or not, ends in Unassigned_None.
                    if (error.MsgHeadStacks[0] == Spring.Comms.Errors.LoginError.FACEBOOK_PIX_ID_CONFLICT
                        || error.MsgHeadStacks[0] == Spring.Comms.Errors.LoginError.GAME_PIX_ID_CONFLICT
                        || error.MsgHeadStacks[0] == Spring.Comms.Errors.LoginError.GOOGLE_PIX_ID_CONFLICT)
                    {
                        var resp = new SubAccountServerResponse() { error = ServerRequestErrorType.PixID_Conflict };
                        delegateCallback(resp);
                    }
                    else if (error.MsgHeadStacks[0] == Spring.Comms.Errors.LoginError.FACEBOOK_NO_SUB_ACCOUNT
                        || error.MsgHeadStacks[0] == Spring.Comms.Errors.LoginError.GOOGLE_NO_SUB_ACCOUNT
                        || error.MsgHeadStacks[0] == Spring.Comms.Errors.LoginError.GAME_NO_SUB_ACCOUNT)
                    {
                        var resp = new SubAccountServerResponse() { error = ServerRequestErrorType.Unassigned_None };
                        delegateCallback(resp);
                    }
                    else if (error.MsgHeadStacks[0] == Spring.Comms.Errors.LoginError.FACEBOOK_PROVIDER_FAIL
                        || error.MsgHeadStacks[0] == Spring.Comms.Errors.LoginError.GOOGLE_PROVIDER_FAIL
                        || error.MsgHeadStacks[0] == Spring.Comms.Errors.LoginError.GAME_PROVIDER_FAIL)
                    {
                        var resp = new SubAccountServerResponse() { error = ServerRequestErrorType.Unassigned_None };
                        delegateCallback(resp);
                    }
                    else if (error.MsgHeadStacks[0] == Spring.Comms.Errors.LoginError.GAME_PIX_ID_NOT_THERE)
                    {
                        var resp = new SubAccountServerResponse() { error = ServerRequestErrorType.Unassigned_None };
                        delegateCallback(resp);
                    }
                    else if (error.MsgHeadStacks[0] == Spring.Comms.Errors.LoginError.PIX_NO_SUB_ACCOUNT)
                    {
                        var resp = new SubAccountServerResponse() { error = ServerRequestErrorType.Unassigned_None };
                        delegateCallback(resp);
                    }
                    else if(error.MsgHeadStacks[0] == Spring.Comms.Errors.LoginError.PIX_ACCES_TOKEN_WRONG)
                    {
                        var resp = new SubAccountServerResponse() { error = ServerRequestErrorType.Facebook_RejectAToken };
                        delegateCallback(resp);
                    }
                    else
                    {
                        var resp = new SubAccountServerResponse() { error = ServerRequestErrorType.Unassigned_None };
                        delegateCallback(resp);
                    }
                }
            }
            else
            {
                // PIXID and ATOK are parallel strings: when the delimiter is present, entry i of
                // one is paired with entry i of the other.
                string pixID = dataPacket.PIXID;
                string accessToken = dataPacket.ATOK;

                var resp = new SubAccountServerResponse();

                //need to decode the pix id's and access tokens
                if (pixID != null)
                {

                    //can be multiple ... decipher
                    if (pixID.IndexOf(NameDelimiters) > -1)
                    {
                        // For example, ids "x:y" with tokens "t1:t2" split into two pairs. The
                        // pair whose type is PIX fills the Selvanex fields, the pair matching
                        // SocialManagerMain.ThisGameSocial fills the game fields, and ids of any
                        // other type are skipped.
                        var pixs = pixID.Split(NameDelimiters);

                        var acctes = accessToken.Split(NameDelimiters);

                        for (int i = 0; i < pixs.Length; i++)
                        {

                            //this is the id
                            string outID = pixs[i];
                            SocialType st = SocialTypes.GetSocialTypeFromID(outID);

                            if (st == SocialType.PIX)
                            {
                                // A later entry of the same type overwrites an earlier one.
                                resp.SelvanexUIDReturnedFromServer = SocialTypes.StripPrepend(outID);
                                resp.SelvanexAccessTokenFromServer = acctes[i];
                            }
                            else if (st == SocialManagerMain.ThisGameSocial)
                            {
                                resp.GameUIDReturnedFromServer = SocialTypes.StripPrepend(outID);
                                resp.GameIDAccessTokenFromServer = acctes[i];
                            }
                        }
                    }
                    else
                    {
                        // With a single id only a PIX id is kept; a lone game id leaves the
                        // Selvanex fields unset.
                        SocialType st = SocialTypes.GetSocialTypeFromID(pixID);

                        if (st == SocialType.PIX)
                        {
                            resp.SelvanexUIDReturnedFromServer = SocialTypes.StripPrepend(pixID);
                            resp.SelvanexAccessTokenFromServer = accessToken;
                        }
                    }
                }
                else
                {
                    resp.error = ServerRequestErrorType.NoError_EverythingIsGreat;
                }

                // Both echo fields are set on every successful reply, whether or not any ids were
                // found. The id is the caller's original, not the underscore version that was
                // sent.
                resp.OriginalSocialTypeUID = SocialTypes.StripPrepend(this.SubAccountUID);
                resp.SocialTyoeRequested = this.SocialTypeRequested;

                delegateCallback(resp);

            }
        }
    }
}
