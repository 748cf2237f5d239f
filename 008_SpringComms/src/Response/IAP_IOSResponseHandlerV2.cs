/*
 * Handles IAP_IOSCheckResponseV2 replies: a successful response is written to the console, and a
 * failed one is passed on to the base handler unchanged.
 */
using System;
using Spring.DataBinding.Data;

namespace Spring.Comms.Response
{
	public class IAP_IOSResponseHandlerV2 : ClientResponseHandler<IAP_IOSCheckResponseV2>
	{
		public GetPixID LoginData;

		public override void HandleResponse(IAP_IOSCheckResponseV2 inResponse)
		{
			Console.WriteLine (inResponse);
		}

		public override void HandleFailedResponse(ErrorDataPacket inFailedResponse)
		{
			base.HandleFailedResponse(inFailedResponse);
		}
	}
}
