/*
 * Three one-shot wrappers send a cloud load, cloud save or delete packet through the shared
 * SpringCommManager and turn the outcome into a status for a delegate supplied by the caller. Each
 * constructor stores the delegate and then sends at once, so the delegate may run before the
 * constructor returns when sending fails. A reply arrives as a plain object. If it is the expected
 * response type, the server answered. If it is an ErrorDataPacket, its first header string picks
 * the error state. Anything else maps to a generic failure.
 */
using Spring.DataBinding.Data;
using BrasaVel.CloudSave;
using BrasaVel.CloudSave.Selvanex;
using BrasaVel.Server;

namespace BrasaVel.ServerQuery
{
    class DoCloudLoadFromServer
    {
        private CloudSave_Selvanex.Del_LoadFromSelvanexCloudComplete delegateCallback;

        public DoCloudLoadFromServer(CloudSave_Selvanex.Del_LoadFromSelvanexCloudComplete inDelegate, GetCloudSaveFromServer inDataPacket)
        {
            delegateCallback = inDelegate;
            DoRequest(inDataPacket);
        }

        public void DoRequest(GetCloudSaveFromServer inDataPacket)
        {
            // DoRequest returns false when the packet could not be sent. ConnectedToServer then
            // tells a missing server apart from a send that failed while connected, which is
            // reported as a timeout.
            bool success = Spring.Comms.SpringCommManager.Singleton.DoRequest<GetCloudSaveFromServerResponse, GetCloudSaveFromServer>(inDataPacket, CallToDelegate, true);
            if (!success)
            {
                if (!Spring.Comms.SpringCommManager.Singleton.ConnectedToServer)
                {
                    delegateCallback(CloudSaveState.Error_NoServer, null);
                }
                else
                    delegateCallback(CloudSaveState.Error_TimeOut, null);
            }
        }

        private void CallToDelegate(object inResponse)
        {
            GetCloudSaveFromServerResponse serverResponse = inResponse as GetCloudSaveFromServerResponse;
            if (serverResponse == null)
            {
                ErrorDataPacket responseError = inResponse as ErrorDataPacket;
                if (responseError != null)
                {
                    // A "NO CLOUD SAVE" header is reported with the same state as an empty
                    // payload, so callers treat "no save exists" and "save is empty" alike.
                    if (responseError.MsgHeadStacks[0] == "NO CLOUD SAVE") {delegateCallback(CloudSaveState.Error_StringNullOrEmpty, null); }
                    else if(responseError.MsgHeadStacks[0] == Spring.Comms.Errors.CommsError.TIMEOUT){delegateCallback(CloudSaveState.Error_TimeOut, null);}
                    else
                        delegateCallback(CloudSaveState.Loading_LoadError, null);
                }
                else
                    delegateCallback(CloudSaveState.Loading_LoadError, null);

            }
            else
            {
                // The payload d counts as missing when it is null, the literal text "null", or
                // zero length. Each of these gives Error_StringNullOrEmpty with no data.
                if (serverResponse.d == null || serverResponse.d == "null" || serverResponse.d == "" || serverResponse.d.Length == 0)
                {
                    delegateCallback(CloudSaveState.Error_StringNullOrEmpty, null);
                }
                else
                {
                    // Only a non-empty payload reaches the callback, and it is passed on unchanged
                    // for the caller to parse.
                    delegateCallback(CloudSaveState.Loading_Success, serverResponse.d);
                }
            }
        }
    }


    /// <summary>
    /// Save counterpart of DoCloudSaveOnServer's load sibling. It has the same send-failure
    /// handling, but its delegate takes only a state.
    /// </summary>
    class DoCloudSaveOnServer
    {
        private BrasaVel.CloudSave.Selvanex.CloudSave_Selvanex.Del_SaveToSelvanexCloudComplete delegateCallback;

        public DoCloudSaveOnServer(BrasaVel.CloudSave.Selvanex.CloudSave_Selvanex.Del_SaveToSelvanexCloudComplete inDelegate, CloudSaveOnServer inDataPacket)
        {
            delegateCallback = inDelegate;
            DoRequest(inDataPacket);
        }

        public void DoRequest(CloudSaveOnServer inDataPacket)
        {
            bool success = Spring.Comms.SpringCommManager.Singleton.DoRequest<CloudSaveOnServerResponse, CloudSaveOnServer>(inDataPacket, CallToDelegate, true);
            if (!success)
            {
                if (!Spring.Comms.SpringCommManager.Singleton.ConnectedToServer)
                {
                    delegateCallback(CloudSaveState.Error_NoServer);
                }
                else
                    delegateCallback(CloudSaveState.Error_TimeOut);
            }
        }

        public void CallToDelegate(object inResponse)
        {
            CloudSaveOnServerResponse serverResponse = inResponse as CloudSaveOnServerResponse;

            if (serverResponse == null)
            {
                ErrorDataPacket responseError = inResponse as ErrorDataPacket;
                // An object that is neither response nor ErrorDataPacket is treated the same as
                // the "NOT CONNECTED TO INTERNET" header and reported as ErrorNotSignedIn.
                if (responseError == null || responseError.MsgHeadStacks[0] == "NOT CONNECTED TO INTERNET")
                { delegateCallback(CloudSaveState.ErrorNotSignedIn); }
                else if (responseError.MsgHeadStacks[0] == Spring.Comms.Errors.CommsError.TIMEOUT)
                {
                    delegateCallback(CloudSaveState.Error_TimeOut);
                }
                else
                { delegateCallback(CloudSaveState.Saving_SaveFailed); }

                // Returning here keeps the s check below from running on a null response.
                return;
            }

            // The server's s flag decides success. A false flag gives the same Saving_SaveFailed
            // state as an unrecognised error header.
            if (serverResponse.s == true)
                delegateCallback(CloudSaveState.Saving_SaveSuccess);
            else
                delegateCallback(CloudSaveState.Saving_SaveFailed);
        }
    }

    /// <summary>
    /// Reports ServerRequestErrorType rather than a cloud save state. On a send failure it does not
    /// check ConnectedToServer; every send failure becomes NoInternet.
    /// </summary>
    class DoDeleteFromServer
    {
        private DEL_DoDeleteRequestCallBack callback;
        public DoDeleteFromServer(Spring.DataBinding.Data.DeleteFromServer inRequest, DEL_DoDeleteRequestCallBack inDelegate)
        {
            callback = inDelegate;
            DoRequest(inRequest);
        }

        void DoRequest(Spring.DataBinding.Data.DeleteFromServer inRequest)
        {
            bool success = Spring.Comms.SpringCommManager.Singleton.DoRequest<Spring.DataBinding.Data.DeleteFromServerResponse, Spring.DataBinding.Data.DeleteFromServer>(inRequest, CallToDelegate, true);
            if (!success) {callback(ServerRequestErrorType.NoInternet);}
        }

        private void CallToDelegate(object inResponse)
        {
            Spring.DataBinding.Data.DeleteFromServerResponse serverResponse = inResponse as Spring.DataBinding.Data.DeleteFromServerResponse;
            if (serverResponse != null)
            {
                // A reply with s false maps to Unassigned_None, the same value as an unknown error
                // header, so the callback cannot tell those two apart.
                if (serverResponse.s == true)
                { callback(ServerRequestErrorType.NoError_EverythingIsGreat); }
                else
                { callback(ServerRequestErrorType.Unassigned_None);}
            }
            else
            {
                Spring.DataBinding.Data.ErrorDataPacket errorRes = inResponse as ErrorDataPacket;
                // An unknown reply object and a NO_CONNECTION header both give NoInternet. A
                // TIMEOUT header gives ServerTimeOut.
                if (errorRes == null || errorRes.MsgHeadStacks[0] == Spring.Comms.Errors.CommsError.NO_CONNECTION)
                { callback(ServerRequestErrorType.NoInternet); }
                else if (errorRes.MsgHeadStacks[0] == Spring.Comms.Errors.CommsError.TIMEOUT) {callback(ServerRequestErrorType.ServerTimeOut);}
                else
                { callback(ServerRequestErrorType.Unassigned_None);}
            }
        }  
    }
}
