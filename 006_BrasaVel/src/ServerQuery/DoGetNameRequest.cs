/*
 * Requests the display name for an id, sending the request from the constructor, and answers with
 * a ServerRequestResponse. Its pixId is the requested id run through StripPrepend, on error paths
 * as well as on success. A ghosted-id error packet also writes the old and new ids into the static
 * GhostedPixIdHandler fields and raises its HandleNow flag for the code that reads them.
 */
using Spring.Comms;
using Spring.DataBinding;
using Spring.DataBinding.Data;

using BrasaVel.Server;

namespace BrasaVel.ServerQuery
{
    class DoGetNameRequest
    {

        DEL_ServerResponseToGetName delegateCallback;

        /// <summary>
        /// Remembered because the reply carries only the name n, not the id it belongs to.
        /// </summary>
        string displayNameRequestedForPixId;

        public DoGetNameRequest(DEL_ServerResponseToGetName inDelegateCallback, GetName  inDataPacket)
        {
            this.displayNameRequestedForPixId = inDataPacket.p;
            this.delegateCallback = inDelegateCallback;

            DoRequest(inDataPacket);
        }

        void DoRequest(GetName  inDataPacket)
        {
            bool success = SpringCommManager.Singleton.DoRequest<GetNameResponse, GetName>(inDataPacket as BaseSerializableData, CallToDelegate, true);

            if (!success)
            {
                ServerRequestResponse resp = new ServerRequestResponse { error = ServerRequestErrorType.NoInternet };
                delegateCallback(resp);
            }
        }


        void CallToDelegate(object resp)
        {
            GetNameResponse typedResp = resp as GetNameResponse;
            if (typedResp == null)
            {
                var resps = new ServerRequestResponse();

                ErrorDataPacket error = resp as ErrorDataPacket;

                // The literal message and the NO_CONNECTION constant both count as no internet, as
                // does a reply of neither expected type.
                if (error == null || error.MsgHeadStacks[0] == "NOT CONNECTED TO INTERNET" || error.MsgHeadStacks[0] == Spring.Comms.Errors.CommsError.NO_CONNECTION)
                {
                    resps.error = ServerRequestErrorType.NoInternet;
                }
                else if(error.MsgHeadStacks[0] == Spring.Comms.Errors.CommsError.TIMEOUT)
                {
                    resps.error = ServerRequestErrorType.ServerTimeOut;
                }
                else if(error.MsgHeadStacks[0] == Spring.Comms.Errors.RequestError.PIX_ID_GHOSTED)
                {
                    resps.error = ServerRequestErrorType.PixID_Ghosted;

                    //send in the new id
                    GhostedPixIdHandler.OldPixId = displayNameRequestedForPixId;
                    // The replacement id is the first body entry of the error packet. Both ids are
                    // written before HandleNow is raised.
                    GhostedPixIdHandler.NewPixId = error.MsgBodyStacks[0];
                    GhostedPixIdHandler.HandleNow = true;
                }
                else
                {
                    resps.error = ServerRequestErrorType.Unassigned_None;
                }

                resps.pixId = SocialTypes.StripPrepend(displayNameRequestedForPixId);

                delegateCallback(resps);
            }
            else
            {
                var resps = new ServerRequestResponse();

                resps.displayName = typedResp.n;

                resps.pixId = SocialTypes.StripPrepend(displayNameRequestedForPixId);

                resps.error = ServerRequestErrorType.NoError_EverythingIsGreat;


                delegateCallback(resps);
            }
        
        }
    }
}
