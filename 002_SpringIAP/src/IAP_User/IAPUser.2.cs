/*
 * Tracks one player's purchases by moving PurchaseEntry records between six PurchaseSets as store
 * and server results arrive. PlatformHolderReturnedToClient parks a new entry in
 * FailedTransactions, and PurchaseCallBackCompleted then moves it to the unconsumed, non-connected
 * or fraudulent set. GiveStuffToPlayer_localConsume moves unconsumed entries to the waiting set,
 * OnPlatformConsumeRequest copies them into CompletedTransactions, and
 * ConsumePurchaseOnPlatfromHolderResponse drops them from waiting. Unresolved entries go through
 * CheckHasPurchasesToRetry, GetNextPurchasesToRetry and ValidateOldPurchaseResult. Saving and
 * loading write a flag, a counter and the six sets in one fixed order.
 */
using System;
using System.Collections.Generic;
using Spring.Runtime.Data;
using SpringIAP.Purchase;
using System.IO;



namespace SpringIAP.IAP_User
{
    public class IAPUser
    {
        public int NumUnvalidatedSuccesses
        {
            get
            {
                return NumberOfUnvalidatedSuccessPurchases;
            }
        }

        /// <summary>
        /// Static, so every IAPUser shares it. MergeTransientToFailed empties it after moving
        /// entries into FailedTransactions, and SaveIAPUser does not write it.
        /// </summary>
        public static PurchaseSet TransientUnconsumedPurchases = new PurchaseSet();

        public PurchaseSet FailedTransactions;
        public PurchaseSet UncomsumedTransactions;
        public PurchaseSet NonConnectedTransactions;
        public PurchaseSet CompletedTransactions_WaitingForConsumptionFromPlatformHolder;
        public PurchaseSet CompletedTransactions;

        public PurchaseSet FraudulentTransactions;

        /// <summary>
        /// Raised once for each NoServerConnection result and lowered when such an entry is later
        /// confirmed. When ValidateOldPurchaseResult brings it back to 0, it clears the flag below.
        /// </summary>
        int NumberOfUnvalidatedSuccessPurchases = 0;
        /// <summary>
        /// Set by any server rejection and cleared in ValidateOldPurchaseResult when the
        /// unvalidated count returns to zero. CanGiveBenefitOfDoubt returns its negation.
        /// </summary>
        bool IsThisFuckerAHacker = false;



        public IAPUser()
        {
            CompletedTransactions = new PurchaseSet();
            FailedTransactions = new PurchaseSet();
            UncomsumedTransactions = new PurchaseSet();
            NonConnectedTransactions = new PurchaseSet();
            CompletedTransactions_WaitingForConsumptionFromPlatformHolder = new PurchaseSet();
            FraudulentTransactions = new PurchaseSet();

        }

        public bool CanGiveBenefitOfDoubt()
        {
            return !IsThisFuckerAHacker;
        }

        /// <summary>
        /// Every new store result is first stored in FailedTransactions, so it stays eligible for
        /// retry until a verdict moves it elsewhere.
        /// </summary>
        public PurchaseEntry PlatformHolderReturnedToClient(string[] data) // return has final result...
        {
            PurchaseEntry PuchaseEntry = new PurchaseEntry(data);

            FailedTransactions.AddNewEntry(PuchaseEntry);

            return PuchaseEntry;

        }

        public void PurchaseCallBackCompleted(PurchaseEntry PuchaseEntry, PurchaseState Result)
        {
            switch (Result)
            {
                case PurchaseState.None:

                    break;

                case PurchaseState.TimeOut:

                    break;


                // A validated success removes the entry from the failed and non-connected sets by
                // identifier and receipt, then adds it to the unconsumed set. AddNewEntry skips it
                // if an earlier offline grant already put it there.
                case PurchaseState.PurchaseSuccess:
                    {
                        bool WasAlreadyInFailedTransactionsOrNonConnected = false;

                        if (FailedTransactions.ReturnThisEntry(PuchaseEntry.PurchaseData[(int)PurchaseDataType.RecieptID],
                                     PuchaseEntry.PurchaseData[(int)PurchaseDataType.PurchaseIdentifier], true) != null)
                        {
                            WasAlreadyInFailedTransactionsOrNonConnected = true;
                        }


                        if (NonConnectedTransactions.ReturnThisEntry(PuchaseEntry.PurchaseData[(int)PurchaseDataType.RecieptID],
                                        PuchaseEntry.PurchaseData[(int)PurchaseDataType.PurchaseIdentifier], true) != null)
                        {
                            // Only an entry found in the non-connected set lowers the counter.
                            NumberOfUnvalidatedSuccessPurchases--;
                            WasAlreadyInFailedTransactionsOrNonConnected = true;
                        }

                        UncomsumedTransactions.AddNewEntry(PuchaseEntry);
                    }
                    break;

                // Only the first offline success is granted at once, and only while no rejection
                // is on record. With one non-connected entry and an empty fraudulent set it goes
                // to the unconsumed set, while a second offline purchase waits in
                // NonConnectedTransactions until validated.
                case PurchaseState.NoServerConnection_UnvallidatedSuccess:
                    NonConnectedTransactions.AddNewEntry(PuchaseEntry);
                    if (NonConnectedTransactions.entries.Count <= 1 &&
                        FraudulentTransactions.entries.Count == 0)
                    {
                        UncomsumedTransactions.AddNewEntry(PuchaseEntry);
                    }
                    NumberOfUnvalidatedSuccessPurchases++;
                    break;

                // Recording the entry as fraudulent also blocks later offline grants, because the
                // check above requires an empty fraudulent set.
                case PurchaseState.RejectedBySpringServer:
                    FraudulentTransactions.AddNewEntry(PuchaseEntry);
                    IsThisFuckerAHacker = true;
                    break;

                // Cancelled, restored, already-owned, none and timeout results leave every set
                // unchanged.
                case PurchaseState.PlayerCancellled:

                    break;

                case PurchaseState.Restored:

                    break;

                case PurchaseState.AlreadyOwned:

                    break;

            }
        }

        /// <summary>
        /// True if any transient entry has no completed counterpart on the active platform, or if
        /// the unconsumed set holds an entry for this platform. Transient entries from other
        /// platforms are never counted as completed, so they alone make this true. For example,
        /// three transient entries with two on this platform, both completed, give 2 &lt; 3 and
        /// return true.
        /// </summary>
        public bool AreTherePurchasesReadyToConsume()
        {
            int NumberTransientCompleted = 0;
            GalvoVio.PlatformName cur = GalvoVio.Flags.GetActivePlatform();

            if (TransientUnconsumedPurchases.entries.Count > 0)
            {
                for (int i = 0; i < TransientUnconsumedPurchases.entries.Count; i++)
                {
                    if (cur == TransientUnconsumedPurchases.entries[i].platform)
                    {
                        for (int j = 0; j < CompletedTransactions.entries.Count; j++)
                        {
                            if (CompletedTransactions.entries[j].CheckDuplicate(TransientUnconsumedPurchases.entries[i]))
                            {
                                NumberTransientCompleted++;
                            }
                        }
                    }
                }
                
            }

            if (TransientUnconsumedPurchases.entries.Count > 0 && NumberTransientCompleted < TransientUnconsumedPurchases.entries.Count)
            {
                return true;
            }


            return (UncomsumedTransactions.GetCountForThisPlatform() > 0 ? true : false);
        }

        /// <summary>
        /// Returns a new list of unconsumed entries for the active platform. When the set is empty
        /// it returns the set's own empty list instead of a new one.
        /// </summary>
        public List<PurchaseEntry> GetPurchasesThatAreReadyToConsume_byGame()
        {
            if (UncomsumedTransactions.entries.Count > 0)
            {
                List<PurchaseEntry> FilteredPurchaseEntry = new List<PurchaseEntry>();
                for (int i = 0; i < UncomsumedTransactions.entries.Count; i++)
                {
                    if (UncomsumedTransactions.entries[i].platform == GalvoVio.Flags.GetActivePlatform())
                    {
                        FilteredPurchaseEntry.Add(UncomsumedTransactions.entries[i]);
                    }
                }

                return FilteredPurchaseEntry;
            }
            return UncomsumedTransactions.entries;
      
        }

        /// <summary>
        /// Removes the entry from the unconsumed set first, whatever happens after. Returns true
        /// for any one-time purchase, and for a consumable only when it is newly moved to the
        /// waiting set.
        /// </summary>
        public bool GiveStuffToPlayer_localConsume(PurchaseEntry PurchaseToConsume)// a transation has completed
        {
            bool IsOneTimePurchase = SpringIAPManager.Instance.IsOneTimePurchase(PurchaseToConsume);

            PurchaseEntry tranFromUnconsumedList = UncomsumedTransactions.ReturnThisEntry(PurchaseToConsume.PurchaseData[(int)PurchaseDataType.RecieptID],
                                                                                         PurchaseToConsume.PurchaseData[(int)PurchaseDataType.PurchaseIdentifier], true);
            if (IsOneTimePurchase)
            {
                // One-time purchases are checked by identifier alone. A product already waiting or
                // completed is therefore not queued again, yet true is still returned.
                if (!CompletedTransactions_WaitingForConsumptionFromPlatformHolder.HasThisPurchase(PurchaseToConsume.GetIdentifier())
                    && !CompletedTransactions.HasThisPurchase(PurchaseToConsume.GetIdentifier()))
                {
                    CompletedTransactions_WaitingForConsumptionFromPlatformHolder.AddNewEntry(tranFromUnconsumedList);
                }
                


                return true;
            }
            else
            {
                bool Consumed = false;
                
                /*Checking list 1*/

                if (CompletedTransactions_WaitingForConsumptionFromPlatformHolder.ReturnThisEntry(PurchaseToConsume.PurchaseData[(int)PurchaseDataType.RecieptID],
                                                                                 PurchaseToConsume.PurchaseData[(int)PurchaseDataType.PurchaseIdentifier], false) != null)
                {
                    Consumed = true;
                }

                /*Checking list 2*/

                if (CompletedTransactions.ReturnThisEntry(PurchaseToConsume.PurchaseData[(int)PurchaseDataType.RecieptID],
                                                                           PurchaseToConsume.PurchaseData[(int)PurchaseDataType.PurchaseIdentifier], false) != null)
                {
                    Consumed = true;
                }

                // A consumable is queued only if it came from the unconsumed set and no entry with
                // its receipt is already waiting or completed; otherwise the result is false.
                if (tranFromUnconsumedList != null && Consumed == false)
                {
                    CompletedTransactions_WaitingForConsumptionFromPlatformHolder.AddNewEntry(tranFromUnconsumedList);
                    return true;
                }

            }

            
            return false;
        }



        /// <summary>
        /// Applies a retried validation result. Success moves the entry from the non-connected or
        /// failed set into the unconsumed set, and rejection moves it from the failed set to the
        /// fraudulent set. Any other result only increments AttemptsToVallidate, so the retry limit
        /// is eventually reached.
        /// </summary>
        public void ValidateOldPurchaseResult(PurchaseEntry purchaseEntry, PurchaseState result)
        {
            if (result == PurchaseState.PurchaseSuccess)
            {

                bool WasInNoNConnected = NonConnectedTransactions.TryToRemoveThisEntry(purchaseEntry);
                if (WasInNoNConnected)
                {
                    UncomsumedTransactions.AddNewEntry(purchaseEntry);
                    // Example: two offline purchases raise the count to 2, and validating both
                    // brings it to 0 and clears the flag.
                    NumberOfUnvalidatedSuccessPurchases--;

                    if (NumberOfUnvalidatedSuccessPurchases == 0)
                    {
                        IsThisFuckerAHacker = false;
                    }
                }
                bool WasInFailedTransactions = FailedTransactions.TryToRemoveThisEntry(purchaseEntry);
                // Skipped for a non-connected entry, since that entry was already added to the
                // unconsumed set just above.
                if (WasInFailedTransactions && WasInNoNConnected == false)
                {
                    UncomsumedTransactions.AddNewEntry(purchaseEntry);
                }
            }
            else if (result == PurchaseState.RejectedBySpringServer)
            {
                bool WasInFailedTransactions = FailedTransactions.TryToRemoveThisEntry(purchaseEntry);
                // A rejection takes effect only for entries still in the failed set; a rejected
                // non-connected entry stays where it is.
                if (WasInFailedTransactions)
                {
                    FraudulentTransactions.AddNewEntry(purchaseEntry);
                    IsThisFuckerAHacker = true;
                }

            }
            else
            {
                purchaseEntry.AttemptsToVallidate++;
            }
            
        }



        /// <summary>
        /// Scans only the failed set, for entries on the active platform with fewer than maxRetries
        /// attempts.
        /// </summary>
        public bool HasPurchasesWaitingForValidation(int maxRetries = 10)
        {

            GalvoVio.PlatformName cur = GalvoVio.Flags.GetActivePlatform();

            foreach (PurchaseEntry pur in FailedTransactions.entries)
            {
                if (pur.AttemptsToVallidate < maxRetries && pur.platform == cur)
                {
                    return true; //note this does not consider non-connected transactions...
                }
            }
            return false;
        }


        /// <summary>
        /// The merge runs first so that transient entries are counted among those waiting.
        /// </summary>
        public bool CheckHasPurchasesToRetry(int MaxRetries)
        {
            //merge em
            MergeTransientToFailed();

            return HasPurchasesWaitingForValidation(MaxRetries);
        }


        /// <summary>
        /// Adds only non-one-time entries that are not already completed, waiting or fraudulent.
        /// The whole static set is then cleared, so one-time and already-known entries are dropped
        /// from it.
        /// </summary>
        private void MergeTransientToFailed()
        {
            if (TransientUnconsumedPurchases.entries.Count > 0)
            {
                foreach (PurchaseEntry pur in TransientUnconsumedPurchases.entries)
                {
                    if (!SpringIAPManager.Instance.IsOneTimePurchase(pur) && !IsThisPurchaseInAnotherList(pur))
                    {
                        FailedTransactions.AddNewEntry(pur);
                    }
                }
                TransientUnconsumedPurchases.entries.Clear();
            }   
        }

        /// <summary>
        /// Compares with CheckDuplicate, so identifier, receipt and platform must all match. The
        /// failed, unconsumed and non-connected sets are not checked here.
        /// </summary>
        private bool IsThisPurchaseInAnotherList(PurchaseEntry entry)
        {
            for (int i = 0; i < CompletedTransactions.entries.Count; i++)
            {
                if (CompletedTransactions.entries[i].CheckDuplicate(entry))
                {
                    return true;
                }
            }

            for (int i = 0; i < CompletedTransactions_WaitingForConsumptionFromPlatformHolder.entries.Count; i++)
            {
                if (CompletedTransactions_WaitingForConsumptionFromPlatformHolder.entries[i].CheckDuplicate(entry))
                {
                    return true;
                }
            }

            for (int i = 0; i < FraudulentTransactions.entries.Count; i++)
            {
                if (FraudulentTransactions.entries[i].CheckDuplicate(entry))
                {
                    return true;
                }
            }

            return false;
        }



        /// <summary>
        /// Tries the failed set, then the non-connected set, with one shared counter. With two
        /// eligible failed entries and a counter of 2, the failed set returns null and the
        /// non-connected set returns its third eligible entry, or null if it has fewer.
        /// </summary>
        public PurchaseEntry GetNextPurchasesToRetry(ref int NumberOfEntriesRetried, int MaxRetries)// increments number of entries each time it's called
        {
            PurchaseEntry entry = FailedTransactions.GetNextPurchasesToRetry(ref NumberOfEntriesRetried, MaxRetries);

            if (entry == null)
            {
                entry = NonConnectedTransactions.GetNextPurchasesToRetry(ref NumberOfEntriesRetried, MaxRetries);
            }

            return entry;
        }

        /// <summary>
        /// Copies the waiting entry into CompletedTransactions but leaves it in the waiting set. If
        /// ConsumePurchaseOnPlatfromHolderResponse has already removed it, this returns false and
        /// nothing is completed.
        /// </summary>
        public bool OnPlatformConsumeRequest(PurchaseEntry PurchaseToConsume)
        {
            PurchaseEntry entry = CompletedTransactions_WaitingForConsumptionFromPlatformHolder.ReturnThisEntry(PurchaseToConsume.PurchaseData[(int)PurchaseDataType.RecieptID],
                                                                                                PurchaseToConsume.PurchaseData[(int)PurchaseDataType.PurchaseIdentifier], false);
            if (entry != null)
            {
                CompletedTransactions.AddNewEntry(entry);
                return true;
            }

            return false;
        }


        /// <summary>
        /// Removes the matching entry from the waiting set and reports whether it was there.
        /// </summary>
        public bool ConsumePurchaseOnPlatfromHolderResponse(PurchaseEntry PurchaseToConsume)
        {
            if (CompletedTransactions_WaitingForConsumptionFromPlatformHolder.ReturnThisEntry(PurchaseToConsume.PurchaseData[(int)PurchaseDataType.RecieptID],
                                                         PurchaseToConsume.PurchaseData[(int)PurchaseDataType.PurchaseIdentifier], true) != null)
            {
                return true;
            }

            return false;
        }



        /// <summary>
        /// Every value uses the key "s", so LoadIAPUser must read in exactly this order.
        /// </summary>
        public void SaveIAPUser(GalvoVio.Writer writer)
        {
            writer.WriteBool("s", IsThisFuckerAHacker);
            writer.WriteInt("s", NumberOfUnvalidatedSuccessPurchases); 
            CompletedTransactions.SavePurchaseSet(writer);

            FailedTransactions.SavePurchaseSet(writer);

            UncomsumedTransactions.SavePurchaseSet(writer);

            NonConnectedTransactions.SavePurchaseSet(writer);

            CompletedTransactions_WaitingForConsumptionFromPlatformHolder.SavePurchaseSet(writer);

            FraudulentTransactions.SavePurchaseSet(writer);
        }

        /// <summary>
        /// Writes the same order as the other overload. Each set keeps at most its last 20 entries
        /// in this format.
        /// </summary>
        public void SaveIAPUser(BinaryWriter binarywriter)
        {
            binarywriter.Write(IsThisFuckerAHacker);
            binarywriter.Write(NumberOfUnvalidatedSuccessPurchases);
            CompletedTransactions.SavePurchaseSet(binarywriter); 
            FailedTransactions.SavePurchaseSet(binarywriter);
            UncomsumedTransactions.SavePurchaseSet(binarywriter);
            NonConnectedTransactions.SavePurchaseSet(binarywriter);
            CompletedTransactions_WaitingForConsumptionFromPlatformHolder.SavePurchaseSet(binarywriter);
            FraudulentTransactions.SavePurchaseSet(binarywriter);
        }

        /// <summary>
        /// Each LoadPurchaseSet replaces that set's list, so any entries held before loading are
        /// discarded.
        /// </summary>
        public void LoadIAPUser(GalvoVio.Reader reader)
        {
            reader.ReadBool("s", ref IsThisFuckerAHacker);
            reader.ReadInt("s", ref NumberOfUnvalidatedSuccessPurchases);

            CompletedTransactions.LoadPurchaseSet(reader);

            FailedTransactions.LoadPurchaseSet(reader);

            UncomsumedTransactions.LoadPurchaseSet(reader);

            NonConnectedTransactions.LoadPurchaseSet(reader);

            CompletedTransactions_WaitingForConsumptionFromPlatformHolder.LoadPurchaseSet(reader);

            FraudulentTransactions.LoadPurchaseSet(reader);
        }

        public void LoadIAPUser(BinaryReader binaryreader)
        {
            IsThisFuckerAHacker = binaryreader.ReadBoolean();
            NumberOfUnvalidatedSuccessPurchases = binaryreader.ReadInt32();
            CompletedTransactions.LoadPurchaseSet(binaryreader);
            FailedTransactions.LoadPurchaseSet(binaryreader);
            UncomsumedTransactions.LoadPurchaseSet(binaryreader);
            NonConnectedTransactions.LoadPurchaseSet(binaryreader);
            CompletedTransactions_WaitingForConsumptionFromPlatformHolder.LoadPurchaseSet(binaryreader);
            FraudulentTransactions.LoadPurchaseSet(binaryreader);

       }


    }
}
