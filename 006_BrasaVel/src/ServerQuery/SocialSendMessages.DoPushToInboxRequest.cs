/*
 * Pushes a message to another user's inbox and reports only an error type to a
 * DEL_ServerRespondedToSendMessageToOtehrUser delegate. DoRequest submits the packet via
 * SpringCommManager with CallToDelegate as the handler, and reports NoInternet at once if the
 * submission returns false. CallToDelegate maps a typed response with s true to
 * NoError_EverythingIsGreat and one with s false to Unassigned_None.
 */
using Spring.DataBinding;
using Spring.DataBinding.Data;
using Spring.Comms;
using Newtonsoft.Json;
using BrasaVel.Server;
using System.Collections.Generic;//needed for list

namespace BrasaVel.ServerQuery
{
	internal class DoPushToInboxRequest
	{
		DEL_ServerRespondedToSendMessageToOtehrUser delegateCallback;

		public DoPushToInboxRequest (PushToInbox inDataPacket, DEL_ServerRespondedToSendMessageToOtehrUser inDelegate)
		{
			this.delegateCallback = inDelegate;
			DoRequest (inDataPacket);
		}

		void DoRequest(PushToInbox inDataPacket)
		{
			if(false == SpringCommManager.Singleton.DoRequest<PushToInboxResponse, PushToInbox> (inDataPacket, CallToDelegate)) {
				delegateCallback (ServerRequestErrorType.NoInternet);
			}
		}

		void CallToDelegate(object resp)
		{
			PushToInboxResponse success = resp as PushToInboxResponse;
			if (null == success) {
				ErrorDataPacket error = resp as ErrorDataPacket;
				// There is no timeout branch here, so a TIMEOUT head is reported as
				// Unassigned_None, and no-connection is matched on its literal text.
				if (null == error || error.MsgHeadStacks[0] == "NOT CONNECTED TO INTERNET") {
					delegateCallback (ServerRequestErrorType.NoInternet);
					return;
				} else {
					delegateCallback (ServerRequestErrorType.Unassigned_None);
					return;
				}
			} else {
				// A response with s false gets the same Unassigned_None as an unrecognised error,
				// so the caller cannot tell the two apart.
				if(success.s)
				{
					delegateCallback (ServerRequestErrorType.NoError_EverythingIsGreat);
				}
				else
				{
					delegateCallback (ServerRequestErrorType.Unassigned_None);
				}
			}
		}

	}

}
