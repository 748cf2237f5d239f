/*
 * For each of the first three IAPTYPE values that is a one-time purchase, looks for it among the
 * player's owned purchases and, when it is missing, calls livestats.Rv; the player is saved once
 * if any such call returns true.
 */
using System.Collections.Generic;
using SpringIAP;

namespace HordeControl.Utils
{
    /// <summary>
    /// Check Revoked Purchases
    /// </summary>
    class CheckRev
    {
        internal static void Check_Rev(Player player)
        {
            // Fetch the one-time purchases the user currently owns
            List<IAP_User.PurchaseEntry> LCONSUMABLE_PURCHASES = SpringIAPManager.Instance.GetPurchasedOneTimePurchases(player.iapuser);
            // Set when any Rv call returns true, so the save runs at most once.
            bool flag7 = false;
            for (int n = 0; n < 3; n++)
            {
                string iapidentifier = IAPHolder.GetIAPIDentifier((IAPTYPE)n);
                if (SpringIAPManager.Instance.IsOneTimePurchase(iapidentifier))
                {
                    // Look for this identifier among the owned purchases
                    bool flag = false;

                    // Linear search by identifier; an empty owned list leaves flag false for every
                    // one-time type.
                    for (int i2 = 0; i2 < LCONSUMABLE_PURCHASES.Count; i2++)
                    {
                        if (LCONSUMABLE_PURCHASES[i2].GetIdentifier() == iapidentifier)
                        {
                            flag = true;
                            break;
                        }
                    }
                    // The short-circuit && calls Rv only for types not found among owned
                    // purchases.
                    if (!flag && player.livestats.Rv((IAPTYPE)n, player))
                    {
                        flag7 = true;
                    }
                }
            }
            if (flag7)
            {
                player.SaveThisPlayer(false);
            }
        }
    }
}
