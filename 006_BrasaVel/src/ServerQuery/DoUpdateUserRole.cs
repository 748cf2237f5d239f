/*
 * Sends an UpdateUserRole packet through SpringCommManager.Singleton and reports to the caller's
 * delegate with a ServerRespondedToUpdateUserRoleRequest. The request is stored so a successful
 * reply can echo its t, c, p, m and r fields next to the server's s flag. Every failure, whether a
 * refused send or an ErrorDataPacket, passes PartyType.UNKNOWN, false, three nulls and role 0
 * instead. Only the error type tells the failures apart.
 */
using Spring.Comms;
using Spring.DataBinding;
using Spring.DataBinding.Data;
using Spring.Comms.Errors;

using BrasaVel.ServerQuery.Party;
using BrasaVel.Server;

namespace BrasaVel.ServerQuery
{
	internal class DoUpdateUserRole
	{
		/// <summary>
		/// Read only on the success path; failure results ignore it.
		/// </summary>
		private UpdateUserRole dataRequest;
		private DEL_ServerRespondedToUpdateUserRole callback;
		
		public DoUpdateUserRole(UpdateUserRole inRequest, DEL_ServerRespondedToUpdateUserRole inCallback)
		{
			this.dataRequest = inRequest;
			this.callback = inCallback;
			DoRequest(inRequest);
		}
		
		private void DoRequest(UpdateUserRole inRequest)
		{
			bool requestResult = SpringCommManager.Singleton.DoRequest<UpdateUserRoleResponse, UpdateUserRole>(inRequest, new RequestProcessed(DelegateCallback), true);
			if (!requestResult)
			{
				// (PartyUserRole)0 is the role value every failure result carries, whether or not
				// the enum names it.
				callback(new ServerRespondedToUpdateUserRoleRequest(ServerRequestErrorType.NoInternet, 
					(PartyType)PartyType.UNKNOWN, false, null, null, null, (PartyUserRole)0));
			}
		}
		
		private void DelegateCallback(object resp)
		{
			UpdateUserRoleResponse responseData = resp as UpdateUserRoleResponse;
			if (responseData != null)
			{
				callback(new ServerRespondedToUpdateUserRoleRequest(ServerRequestErrorType.NoError_EverythingIsGreat, 
					(PartyType)this.dataRequest.t, responseData.s, this.dataRequest.c, 
					this.dataRequest.p, this.dataRequest.m, (PartyUserRole)this.dataRequest.r));
			}
			else
			{
				ErrorDataPacket responseError = resp as ErrorDataPacket;
				if (responseError == null || responseError.MsgHeadStacks[0] == CommsError.NO_CONNECTION)
				{
					callback(new ServerRespondedToUpdateUserRoleRequest(ServerRequestErrorType.NoInternet, 
						(PartyType)PartyType.UNKNOWN, false, null, null, null, (PartyUserRole)0));
				}
				else if (responseError.MsgHeadStacks[0] == CommsError.TIMEOUT)
				{
					callback(new ServerRespondedToUpdateUserRoleRequest(ServerRequestErrorType.ServerTimeOut, 
						(PartyType)PartyType.UNKNOWN, false, null, null, null, (PartyUserRole)0));
				}
				else
				{
					callback(new ServerRespondedToUpdateUserRoleRequest(ServerRequestErrorType.Unassigned_None, 
						(PartyType)PartyType.UNKNOWN, false, null, null, null, (PartyUserRole)0));
				}
			}
		}
	}
}
