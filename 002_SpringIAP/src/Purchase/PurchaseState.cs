/*
 * Purchase outcomes; None (-1) and Count (7) bracket the real states 0 to 6.
 */
namespace SpringIAP.Purchase
{
	public enum PurchaseState
	{
		None = -1,
		TimeOut = 0,
		PurchaseSuccess = 1,
		NoServerConnection_UnvallidatedSuccess = 2,
		RejectedBySpringServer = 3,
		PlayerCancellled = 4,
		Restored = 5,
		AlreadyOwned = 6,
		Count = 7
	
	}
}
