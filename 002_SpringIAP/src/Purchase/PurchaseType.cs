/*
 * Implicit values 0 to 2; IAPIndentifier pairs one with each identifier.
 */
namespace SpringIAP.Purchase
{
	public enum PurchaseType
	{
		Consumable,
		Subscription,
		NonConsumableOneTime
	}
}
