/*
 * Tracks one player's purchases as they move between sets. An entry starts in FailedTransactions
 * when the platform returns it. The callback result then moves it to UncomsumedTransactions,
 * NonConnectedTransactions or FraudulentTransactions. Once the game grants it, it goes to the
 * waiting set, and after that to CompletedTransactions. A counter of unvalidated successes and a
 * rejection flag decide whether a success that could not reach the server is granted on trust.
 * Retries first merge the static, shared TransientUnconsumedPurchases into FailedTransactions,
 * then walk FailedTransactions followed by NonConnectedTransactions using a caller-held counter.
 * All state is saved and loaded in one fixed field order, through either a Writer or a
 * BinaryWriter.
 */
using System;
using System.Collections.Generic;
using GalvoVio;
using System.IO;
namespace SpringIAP.IAP_User
{
	public class IAPUser
	{
        /// <summary>
        /// Static, so every IAPUser instance shares this one set; MergeTransientToFailed moves its
        /// entries into FailedTransactions and then clears it.
        /// </summary>
        public static PurchaseSet TransientUnconsumedPurchases = new PurchaseSet();

        /// <summary>
        /// Every platform return lands here first; an entry leaves only when a success or rejection
        /// result removes it.
        /// </summary>
        public PurchaseSet FailedTransactions;
        public PurchaseSet UncomsumedTransactions;
        public PurchaseSet NonConnectedTransactions;
        public PurchaseSet CompletedTransactions_WaitingForConsumptionFromPlatformHolder;
        public PurchaseSet CompletedTransactions;
        public PurchaseSet FraudulentTransactions;

        /// <summary>
        /// Counts successes reported while the server was unreachable that are not yet validated:
        /// up one per such callback, down one each time one of them is later validated.
        /// </summary>
        private int NumberOfUnvalidatedSuccessPurchases;
        public int NumUnvalidatedSuccesses { get { return NumberOfUnvalidatedSuccessPurchases; } }
        
        /// <summary>
        /// Set by a server rejection or by loading a save; cleared only when the unvalidated
        /// counter falls back to zero in ValidateOldPurchaseResult. While it is set, unvalidated
        /// successes are not granted.
        /// </summary>
        private bool IsThisFuckerAHacker;

        public IAPUser()
        {
            CompletedTransactions = new PurchaseSet();
            FailedTransactions = new PurchaseSet();
            UncomsumedTransactions = new PurchaseSet();
            NonConnectedTransactions = new PurchaseSet();
            CompletedTransactions_WaitingForConsumptionFromPlatformHolder = new PurchaseSet();
            FraudulentTransactions = new PurchaseSet();
        }

        /// <summary>
        /// True while no rejection is on record, or once every outstanding unvalidated success has
        /// been validated.
        /// </summary>
        public bool CanGiveBenefitOfDoubt()
        {
            return !IsThisFuckerAHacker;
        }

        /// <summary>
        /// Wraps the platform's raw strings (identifier, receipt, token) in an entry stamped with
        /// the active platform and parks it in FailedTransactions until a result arrives. If an
        /// entry with the same identifier and receipt is already there, nothing is added, but the
        /// new entry is still returned.
        /// </summary>
        public PurchaseEntry PlatformHolderReturnedToClient(string[] data)
        {
            PurchaseEntry entry = new PurchaseEntry(data);
            FailedTransactions.AddNewEntry(entry);			
			return entry;
        }
        public void PurchaseCallBackCompleted(PurchaseEntry PuchaseEntry, Purchase.PurchaseState Result)
        {
            switch (Result)
            {
                case Purchase.PurchaseState.PurchaseSuccess: 
                    bool removedFromOldList = false;
                    // Removes the entry from FailedTransactions, matching on identifier and
                    // receipt only; platform is ignored.
                    if (FailedTransactions.ReturnThisEntry(PuchaseEntry.PurchaseData[(int)PurchaseDataType.PurchaseIdentifier], PuchaseEntry.PurchaseData[(int)PurchaseDataType.RecieptID], true) != null)
                    {
                        removedFromOldList = true;
                    }
                    // If it had been recorded as an unvalidated success, taking it out of that set
                    // also takes one off the counter.
                    if (NonConnectedTransactions.ReturnThisEntry(PuchaseEntry.PurchaseData[(int)PurchaseDataType.PurchaseIdentifier], PuchaseEntry.PurchaseData[(int)PurchaseDataType.RecieptID], true) != null)
                    {
                        NumberOfUnvalidatedSuccessPurchases--;
                        removedFromOldList = true;
                    }
                    // AddNewEntry skips this when an entry with the same identifier and receipt is
                    // already unconsumed, for example one granted earlier on trust.
                    UncomsumedTransactions.AddNewEntry(PuchaseEntry);
                    break;
                case Purchase.PurchaseState.NoServerConnection_UnvallidatedSuccess:
                    NonConnectedTransactions.AddNewEntry(PuchaseEntry);
                    // Grants on trust only when no other unvalidated success is outstanding and no
                    // rejection is on record. Example: counter 0 → granted, counter becomes 1. A
                    // second unvalidated success then arrives with counter 1 → it is recorded in
                    // NonConnectedTransactions but not granted, and the counter becomes 2.
                    if (NumberOfUnvalidatedSuccessPurchases < 1 && !IsThisFuckerAHacker)
                    {
                        UncomsumedTransactions.AddNewEntry(PuchaseEntry);
                    }
                    NumberOfUnvalidatedSuccessPurchases++;
                    break;
                case Purchase.PurchaseState.RejectedBySpringServer:
                    FraudulentTransactions.AddNewEntry(PuchaseEntry);
                    // The flag blocks further trust until the unvalidated counter returns to zero.
                    IsThisFuckerAHacker = true;
                    break;
                // These results change no set, counter or flag; the entry stays wherever
                // PlatformHolderReturnedToClient put it.
                case Purchase.PurchaseState.TimeOut:
                case Purchase.PurchaseState.PlayerCancellled:
                case Purchase.PurchaseState.Restored:
                case Purchase.PurchaseState.AlreadyOwned:
                    // do nothing
                    break;

            }
        }
		
#region platform user interface functions	
		public bool AreTherePurchasesReadyToConsume()
		{
			bool bIsPlatformHolderToSendPurchasesToConsumeToGame = false;

			int numberAlreadyConsumed = 0;
			GalvoVio.PlatformName activePlatform = GalvoVio.Flags.GetActivePlatform();
			// For each transient entry on the active platform, counts the completed entries that
			// match it by identifier, receipt and platform.
			if(TransientUnconsumedPurchases.entries.Count >0)
			{
				for(int j = 0; j <TransientUnconsumedPurchases.entries.Count; j++)
				{
					if(activePlatform == TransientUnconsumedPurchases.entries[j].platform)
					{
						for(int i = 0; i < CompletedTransactions.entries.Count; i++ )
						{
							if(CompletedTransactions.entries[i].CheckDuplicate(TransientUnconsumedPurchases.entries[j]))
							{
								numberAlreadyConsumed++;
							}
						}
					}
				}
			}
			// Ready if not every transient entry was matched. Example: 3 transient entries with 2
			// matches gives 2 < 3, so the result is true.
			if(TransientUnconsumedPurchases.entries.Count >0 && (numberAlreadyConsumed < TransientUnconsumedPurchases.entries.Count)) // if the number consumed is less than the number of unconsumed, check from the top
			{
				bIsPlatformHolderToSendPurchasesToConsumeToGame = true;
			}
			else if(UncomsumedTransactions.GetCountForThisPlatform() >0) 
			{
				bIsPlatformHolderToSendPurchasesToConsumeToGame = true;
			}
			return bIsPlatformHolderToSendPurchasesToConsumeToGame;
		}	

        /// <summary>
        /// Returns a new list filtered to the active platform. When UncomsumedTransactions is
        /// empty, it returns that set's own entries list object instead.
        /// </summary>
        public List<PurchaseEntry> GetPurchasesThatAreReadyToConsume_byGame()
        {
			if(UncomsumedTransactions.entries.Count>0)
			{  
				List<PurchaseEntry> purchasesToSendToGameHolder = new List<PurchaseEntry>();
				for(int i = 0; i < UncomsumedTransactions.entries.Count; i++ )
				{
					if(UncomsumedTransactions.entries[i].platform == GalvoVio.Flags.GetActivePlatform())
					{
						purchasesToSendToGameHolder.Add(UncomsumedTransactions.entries[i]);					
					}
				}
				return purchasesToSendToGameHolder;
			}
			else
			{
				return UncomsumedTransactions.entries;	
			}
		}

		public bool GiveStuffToPlayer_localConsume(PurchaseEntry PurchaseToConsume)
		{
			bool isOneTimePurchase = SpringIAPManager.Instance.IsOneTimePurchase(PurchaseToConsume);
			// Removes the matching entry from UncomsumedTransactions before either branch runs;
			// the result is null when no unconsumed entry has this identifier and receipt.
			PurchaseEntry FoundPurchaseEntry = UncomsumedTransactions.ReturnThisEntry(PurchaseToConsume.PurchaseData[(int)PurchaseDataType.PurchaseIdentifier], PurchaseToConsume.PurchaseData[(int)PurchaseDataType.RecieptID], true);

			if(isOneTimePurchase)
			{
				// One-time purchases are checked by identifier alone, so another receipt for a
				// product already waiting or completed is not queued. This branch returns true
				// either way.
				if(CompletedTransactions_WaitingForConsumptionFromPlatformHolder.HasThisPurchase(PurchaseToConsume.GetIdentifier()) == false && CompletedTransactions.HasThisPurchase(PurchaseToConsume.GetIdentifier()) == false)
				{
					CompletedTransactions_WaitingForConsumptionFromPlatformHolder.AddNewEntry(FoundPurchaseEntry);
				}	
				return true;
			}
			else
			{   // we did not find it in the unconsumedPurchase list so we have already consumed it
				// if it is consumable first see if we have just bought
				// if a product with two different keys had the same recepetID

				bool AlreadyWaitingForConsumptionFromPlatformHolder = false;
				// Consumables match on identifier and receipt without removing anything, so the
				// same product bought again under a new receipt can still be queued.
				if(CompletedTransactions_WaitingForConsumptionFromPlatformHolder.ReturnThisEntry(PurchaseToConsume.PurchaseData[(int)PurchaseDataType.PurchaseIdentifier], PurchaseToConsume.PurchaseData[(int)PurchaseDataType.RecieptID], false) != null)
				{
					AlreadyWaitingForConsumptionFromPlatformHolder = true;
				}
				if(CompletedTransactions.ReturnThisEntry(PurchaseToConsume.PurchaseData[(int)PurchaseDataType.PurchaseIdentifier], PurchaseToConsume.PurchaseData[(int)PurchaseDataType.RecieptID], false) != null)
				{
					AlreadyWaitingForConsumptionFromPlatformHolder = true;
				}
				// Queues only an entry that really was unconsumed and is not already waiting or
				// completed; false means nothing new was handed over.
				if(FoundPurchaseEntry != null && AlreadyWaitingForConsumptionFromPlatformHolder==false)
				{
					CompletedTransactions_WaitingForConsumptionFromPlatformHolder.AddNewEntry(FoundPurchaseEntry);
					return true;
				}
				// nothing found
				return false;
			}
		}		
#endregion	
		
        
        
#region platform return
// this section does not deal with the platform holder and the Game Holder
// it deals only with the platform holder and the listerner
// there are relevant callbacks
		
        // this is after the game has started a verification request from the server
        public void ValidateOldPurchaseResult(PurchaseEntry purchaseEntry, Purchase.PurchaseState result)
        {   
            // On success, an entry found in NonConnectedTransactions becomes unconsumed and takes
            // one off the counter, and reaching zero clears the rejection flag. Example: counter
            // 1, entry validated → counter 0, flag cleared.
            if (result == Purchase.PurchaseState.PurchaseSuccess)
            {
                // Matches on identifier, receipt and platform. Despite the local name, true means
                // the entry left NonConnectedTransactions.
                bool removedFromFailed = NonConnectedTransactions.TryToRemoveThisEntry(purchaseEntry);
                if (removedFromFailed)
                {
                    // AddNewEntry ignores this if the entry was already granted on trust in
                    // PurchaseCallBackCompleted.
                    UncomsumedTransactions.AddNewEntry(purchaseEntry);
                    NumberOfUnvalidatedSuccessPurchases--;
                    if (NumberOfUnvalidatedSuccessPurchases == 0)
                    {
                        IsThisFuckerAHacker = false;
                    }
                }
                
                // An entry that was only in FailedTransactions also becomes unconsumed; the check
                // keeps it from being added a second time when it was in both sets.
                if (FailedTransactions.TryToRemoveThisEntry(purchaseEntry) )
                {
                    if (!removedFromFailed)
                        UncomsumedTransactions.AddNewEntry(purchaseEntry);
                }
            }
            else if (result == Purchase.PurchaseState.RejectedBySpringServer)
            {
                // A rejection counts only for an entry still in FailedTransactions; entries in
                // NonConnectedTransactions stay where they are.
                if (FailedTransactions.TryToRemoveThisEntry(purchaseEntry) )
                {
                    FraudulentTransactions.AddNewEntry(purchaseEntry);
                    IsThisFuckerAHacker = true;
                }
            }
            else
            {
                // Any other result, such as a timeout, adds one attempt to this entry; retry
                // selection compares that count against the maximum.
                purchaseEntry.AttemptsToVallidate++;
            }
        }
        /// <summary>
        /// True if any FailedTransactions entry on the active platform has fewer attempts than
        /// maxRetries (default 10). NonConnectedTransactions is not consulted here.
        /// </summary>
        public bool HasPurchasesWaitingForValidation(int maxRetries = 10)
        {
            GalvoVio.PlatformName platform = GalvoVio.Flags.GetActivePlatform();
            foreach (PurchaseEntry entry in FailedTransactions.entries)
            {
                if (entry.AttemptsToVallidate < maxRetries)
                {
                    if (entry.platform == platform)
                        return true;
                }
            }
            return false;
        }
        public bool CheckHasPurchasesToRetry(int MaxRetries)
        {            
            // Runs first so that transient entries are already in FailedTransactions when the
            // check counts them.
            MergeTransientToFailed();
            
            return HasPurchasesWaitingForValidation(MaxRetries);
        }
        private void MergeTransientToFailed()
        {
            if (TransientUnconsumedPurchases.entries.Count > 0)
            {
                // move transients to failed
                foreach (PurchaseEntry pe in TransientUnconsumedPurchases.entries)
                {
                    // One-time purchases are left out of the merge. Every other entry joins
                    // FailedTransactions unless it is already completed, waiting or rejected, and
                    // AddNewEntry also drops any already present there.
                    bool isTest = SpringIAPManager.Instance.IsOneTimePurchase(pe);
                    if (!isTest && !IsThisPurchaseInAnotherList(pe))
                    {
                        FailedTransactions.AddNewEntry(pe);
                    }
                }
                // Cleared even of skipped entries, so each transient entry is considered once;
                // because the set is static, this empties it for every IAPUser.
                TransientUnconsumedPurchases.entries.Clear();
            }
        }

        /// <summary>
        /// Compares identifier, receipt and platform against the completed, waiting and fraudulent
        /// sets only.
        /// </summary>
        bool IsThisPurchaseInAnotherList(PurchaseEntry entry)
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
        /// Looks in FailedTransactions first and NonConnectedTransactions second, passing the same
        /// counter to both. The caller keeps the counter across calls, starting at zero, and each
        /// entry returned raises it by one.
        /// </summary>
        public PurchaseEntry GetNextPurchasesToRetry(ref int NumberOfEntriesRetried, int MaxRetries)
        {
            PurchaseEntry toRetry = FailedTransactions.GetNextPurchasesToRetry(ref NumberOfEntriesRetried, MaxRetries);
            if (toRetry == null)
            {
                toRetry = NonConnectedTransactions.GetNextPurchasesToRetry(ref NumberOfEntriesRetried, MaxRetries);
            }
            return toRetry;
        }

        public bool OnPlatformConsumeRequest(PurchaseEntry PurchaseToConsume)
        {
            // Copies the waiting entry into CompletedTransactions without removing it from the
            // waiting set; ConsumePurchaseOnPlatfromHolderResponse removes it later.
            PurchaseEntry entry = CompletedTransactions_WaitingForConsumptionFromPlatformHolder.ReturnThisEntry(PurchaseToConsume.PurchaseData[(int)PurchaseDataType.PurchaseIdentifier], PurchaseToConsume.PurchaseData[(int)PurchaseDataType.RecieptID], false);
            if (entry != null)
            {
                CompletedTransactions.AddNewEntry(entry);
                return true;
            }
            return false;
        }
        public bool ConsumePurchaseOnPlatfromHolderResponse(PurchaseEntry PurchaseToConsume)
        {
            // Removes the waiting entry and returns true only if it was there. The copy in
            // CompletedTransactions stays, and that copy is what stops
            // GiveStuffToPlayer_localConsume queueing the purchase again.
            PurchaseEntry entry = CompletedTransactions_WaitingForConsumptionFromPlatformHolder.ReturnThisEntry(PurchaseToConsume.PurchaseData[(int)PurchaseDataType.PurchaseIdentifier], PurchaseToConsume.PurchaseData[(int)PurchaseDataType.RecieptID],true);
            if (entry != null)
            {
                return true;
            }
            return false;
        }
#endregion
		
#region save/load IAPUser at IAPManager level
		/// <summary>
		/// This order must match LoadIAPUser(Reader): flag, counter, then the completed, failed,
		/// unconsumed, non-connected, waiting and fraudulent sets.
		/// </summary>
		public void SaveIAPUser(Writer writer)
		{
			writer.WriteBool("s",IsThisFuckerAHacker);
			writer.WriteInt("s",NumberOfUnvalidatedSuccessPurchases);

            CompletedTransactions.SavePurchaseSet(writer);
            FailedTransactions.SavePurchaseSet(writer);
            UncomsumedTransactions.SavePurchaseSet(writer);
            NonConnectedTransactions.SavePurchaseSet(writer);
            CompletedTransactions_WaitingForConsumptionFromPlatformHolder.SavePurchaseSet(writer);
            FraudulentTransactions.SavePurchaseSet(writer);
        }
        /// <summary>
        /// Same order as the Writer version, but in this format each set keeps only its last 20
        /// entries.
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
		/// Reads fields in exactly the order SaveIAPUser(Writer) wrote them; each set's list is
		/// replaced, not merged.
		/// </summary>
		public void LoadIAPUser(Reader reader)
		{
			reader.ReadBool("s", ref IsThisFuckerAHacker);
			reader.ReadInt("s",ref NumberOfUnvalidatedSuccessPurchases);
			
            CompletedTransactions.LoadPurchaseSet(reader);
			FailedTransactions.LoadPurchaseSet(reader);
            UncomsumedTransactions.LoadPurchaseSet(reader);
			NonConnectedTransactions.LoadPurchaseSet(reader);
            CompletedTransactions_WaitingForConsumptionFromPlatformHolder.LoadPurchaseSet(reader);
			FraudulentTransactions.LoadPurchaseSet(reader);			
		}
        /// <summary>
        /// Must mirror SaveIAPUser(BinaryWriter) field by field, since any mismatch misaligns every
        /// later read.
        /// </summary>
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
#endregion
	}
	
}
