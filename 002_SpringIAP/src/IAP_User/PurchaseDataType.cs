/*
 * Indexes PurchaseEntry.PurchaseData. Count (3) sizes that array, so it must stay last.
 */
namespace SpringIAP.IAP_User
{
    public enum PurchaseDataType
    {
        PurchaseIdentifier,
        RecieptID,
        PurchaseToken,
        Count
    }
}
