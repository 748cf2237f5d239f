/*
 * Sends a role change for a party member and reports through a DEL_ServerRespondedToUpdateUserRole
 * delegate. The request packet is stored so a successful reply can be reported with the packet's
 * t, c, m and r values, cast to PartyType and PartyUserRole, alongside the response's s value.
 * Every failure, whether immediate or from an ErrorDataPacket, reports PartyType.None, false, two
 * nulls and PartyUserRole.None. The caller therefore learns the error type but not which member or
 * role it concerned.
 */
using System;
using Spring.DataBinding;
using Spring.DataBinding.Data;
using Spring.Comms;
using BrasaVel.ServerQuery.Party;
using BrasaVel.Server;

namespace BrasaVel.ServerQuery
{
	internal class DoUpdateUserRole
	{
		/// <summary>
		/// Read only on the success path of DelegateCallback.
		/// </summary>
		UpdateUserRole dataRequest;
		DEL_ServerRespondedToUpdateUserRole callback;

		public DoUpdateUserRole (UpdateUserRole inRequest, DEL_ServerRespondedToUpdateUserRole inCallback)
		{
			this.dataRequest = inRequest;
			this.callback = inCallback;

			DoRequest (inRequest);
		}

		void DoRequest(UpdateUserRole inRequest)
		{
			if(false == SpringCommManager.Singleton.DoRequest<UpdateUserRoleResponse, UpdateUserRole> (inRequest, DelegateCallback)) {
				// Reported at once when DoRequest returns false, with none of the packet's values.
				callback (new ServerRespondedToUpdateUserRoleRequest (ServerRequestErrorType.NoInternet, PartyType.None, false, null, null, PartyUserRole.None));
			}
		}

		void DelegateCallback(Object resp)
		{
			UpdateUserRoleResponse success = resp as UpdateUserRoleResponse;
			if (null != success) {
				// Any typed reply counts as NoError_EverythingIsGreat; whether the change took
				// effect is left in the forwarded s value.
				callback (new ServerRespondedToUpdateUserRoleRequest (ServerRequestErrorType.NoError_EverythingIsGreat, (PartyType)dataRequest.t, success.s, dataRequest.c, dataRequest.m, (PartyUserRole)dataRequest.r));
				return;
			} else {
				ErrorDataPacket error = resp as ErrorDataPacket;
				// A reply of neither expected type is treated as no connection.
				if (error == null || error.MsgHeadStacks [0] == Spring.Comms.Errors.CommsError.NO_CONNECTION) {
					callback (new ServerRespondedToUpdateUserRoleRequest (ServerRequestErrorType.NoInternet, PartyType.None, false, null, null, PartyUserRole.None));
					return;
				} else if (error.MsgHeadStacks [0] == Spring.Comms.Errors.CommsError.TIMEOUT) {
					callback (new ServerRespondedToUpdateUserRoleRequest (ServerRequestErrorType.ServerTimeOut, PartyType.None, false, null, null, PartyUserRole.None));
					return;
				} else {
					callback (new ServerRespondedToUpdateUserRoleRequest (ServerRequestErrorType.Unassigned_None, PartyType.None, false, null, null, PartyUserRole.None));
					return;
				}

			}
		}
	}
}
