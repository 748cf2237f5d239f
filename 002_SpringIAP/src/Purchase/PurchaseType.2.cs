/*
 * Enumerations for the kind of product bought and the outcome of a purchase attempt.
 */
namespace SpringIAP.Purchase
{
    public enum PurchaseType
    {
        Consumable,

        Subscription, //auto renew

        NonConsumableOneTime,

    }

    public enum PurchaseState
    {
        /// <summary>
        /// None is -1, so TimeOut is 0 and Count equals the seven real states.
        /// </summary>
        None = -1,
        TimeOut,
        PurchaseSuccess,
        NoServerConnection_UnvallidatedSuccess,
        RejectedBySpringServer,
        PlayerCancellled,
        Restored,
        AlreadyOwned,
        Count
    }
}
