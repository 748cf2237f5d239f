/*
 * Keeps a locked list of purchase entries for IAPUser. It adds without duplicates, finds or
 * removes entries, counts and pages through entries for the active platform, and saves and loads
 * the list. Adding and ReturnThisEntry match on identifier and receipt, removal also compares
 * platform, and HasThisPurchase uses the identifier alone. The binary format keeps at most the
 * last 20 entries, and loading removes duplicates only from saved sets of 20 or fewer.
 */
using System;
using System.Collections.Generic;
using GalvoVio;
using System.IO;
namespace SpringIAP.IAP_User
{
	public class PurchaseSet
    {
        public List<PurchaseEntry> entries;
        /// <summary>
        /// Every method here takes this lock; C# locks are re-entrant, so the load methods can call
        /// AddNewEntry while already holding it.
        /// </summary>
        object entriesLock;
        public PurchaseSet()
        {
            entries = new List<PurchaseEntry>();
            entriesLock = new object();
        }

        /// <summary>
        /// Builds an entry from the raw platform strings, stamped with the active platform, and
        /// discards whether it was added.
        /// </summary>
        public void AddNewEntry(string[] data)
        {
            AddNewEntry(new PurchaseEntry(data));
        }

        public bool AddNewEntry(PurchaseEntry Entry)
        {
            lock (entriesLock)
            {
                bool alreadyExisted = false;
                for (int i = 0; i < entries.Count; i++)
                {
                    // A duplicate means the same identifier and receipt on any platform; the
                    // existing entry is kept and false is returned.
                    if (entries[i].PurchaseData[(int)IAP_User.PurchaseDataType.PurchaseIdentifier] == Entry.PurchaseData[(int)IAP_User.PurchaseDataType.PurchaseIdentifier] && entries[i].PurchaseData[(int)IAP_User.PurchaseDataType.RecieptID] == Entry.PurchaseData[(int)IAP_User.PurchaseDataType.RecieptID])
                    {
                        alreadyExisted = true;
                        break;
                    }
                }
                if (!alreadyExisted)
                {
                    entries.Add(Entry);
                    return true;
                }
                return false;
            }
        }
        public bool TryToRemoveThisEntry(PurchaseEntry entry)
        {
            lock (entriesLock)
            {
                // Scans from the end and removes only the last entry matching identifier, receipt
                // and platform.
                for (int i = entries.Count - 1; i >= 0; i--)
                {
                    if (entry.CheckDuplicate(entries[i]))
                    {
                        entries.RemoveAt(i);
                        return true;
                    }
                }
                return false;
            }
        }
        public bool HasThisPurchase(string purchaseIdentifier)
        {
            lock (entriesLock)
            {
                for (int i = entries.Count - 1; i >= 0; i--)
                {
                    // Identifier only, so any receipt for the product counts.
                    if (entries[i].GetIdentifier() == purchaseIdentifier)
                        return true;
                }
            }
            return false;
        }

        public PurchaseEntry ReturnThisEntry(string Identifier, string Reciept, bool AlsoRemoveFromList)
        {
            lock (entriesLock)
            {
                foreach (PurchaseEntry eachentry in entries)
                {
                    // Returns the first match in list order. Removing inside the foreach does not
                    // break enumeration because the method returns immediately after.
                    if (eachentry.CheckDuplicate(Identifier, Reciept))
                    {
                        if (AlsoRemoveFromList == true)
                        {
                            entries.Remove(eachentry);
                        }
                        return eachentry;
                    }
                }
            }
            return null;
        }
        public int GetCountForThisPlatform()
        {
            lock (entriesLock)
            {
                int countOfThisPlatform = 0;
                GalvoVio.PlatformName activePlatform = GalvoVio.Flags.GetActivePlatform();
                for (int i = 0; i < entries.Count; i++)
                {
                    if (activePlatform == entries[i].platform)
                    {
                        countOfThisPlatform++;
                    }
                }
                return countOfThisPlatform;
            }
        }
        /// <summary>
        /// Returns the (NumberOfEntriesRetried + 1)-th entry that is on the active platform and
        /// below MaxRetries, and raises the counter. Example: counter 1 with eligible entries A, B,
        /// C → returns B and the counter becomes 2; counter 3 → null.
        /// </summary>
        public PurchaseEntry GetNextPurchasesToRetry(ref int NumberOfEntriesRetried, int MaxRetries)
        {
            lock (entriesLock)
            {
                // temp filtered score for how many we've already processed
                GalvoVio.PlatformName activePlatform = Flags.GetActivePlatform();
                int numberForThisPlatform = 0;
                for (int i = 0; i < entries.Count; i++)
                {
                    if (entries[i].AttemptsToVallidate < MaxRetries && activePlatform == entries[i].platform)
                    {
                        numberForThisPlatform++;
                        if (numberForThisPlatform > NumberOfEntriesRetried)
                        {
                            NumberOfEntriesRetried++;
                            return entries[i];
                        }
                    }
                }
                return null;
            }
        }
		
#region save/sload 
        public void SavePurchaseSet(Writer writer)
        {
            lock (entriesLock)
            {
                // The Writer format writes every entry, unlike the binary one.
                writer.WriteInt("s", entries.Count);
                for (int i = 0; i < entries.Count; ++i)
                {
                    entries[i].SaveThisPurchaseEntry(writer);
                }

            }
        }
        public void SavePurchaseSet(BinaryWriter binarywriter)
        {
            lock (entriesLock)
            {

                // Only the last 20 entries are written. Example: 25 entries → count 20 is written,
                // followed by entries 5 to 24.
                if (entries.Count > 20)
                {
                    binarywriter.Write((int)20);
                    for (int i = entries.Count - 20; i < entries.Count; ++i)
                    {
                        entries[i].SaveThisPurchaseEntry(binarywriter);
                    }
                }
                else
                {
                    binarywriter.Write((int)entries.Count);
                    for (int i = 0; i < entries.Count; ++i)
                    {
                        entries[i].SaveThisPurchaseEntry(binarywriter);
                    }
                }
            }
        }

        public void LoadPurchaseSet(Reader reader)
        {
            lock (entriesLock)
            {
                int tempCount = 0;
                // Assigns a new list object rather than clearing the old one.
                entries = new List<PurchaseEntry>();

                reader.ReadInt("s", ref tempCount);
                for (int i = 0; i < tempCount; ++i)
                {
                    PurchaseEntry newEntry = new PurchaseEntry(reader);

                    // Sets of 20 or fewer are de-duplicated by identifier and receipt as they
                    // load; larger saved sets are appended as stored.
                    if (tempCount <= 20)
					{
						AddNewEntry(newEntry);
					}
					else //if more than 20 stored, revert to old way of doing it.
					{
						entries.Add(newEntry);
					}
                }
            }
        }

        public void LoadPurchaseSet(BinaryReader binaryreader)
        {
            lock (entriesLock)
            {
                entries = new List<PurchaseEntry>();
                int tempCount = binaryreader.ReadInt32();
                for (int i = 0; i < tempCount; ++i)
                {
                    PurchaseEntry newEntry = new PurchaseEntry(binaryreader);

                    if (tempCount <= 20)
                    {
                        AddNewEntry(newEntry);
                    }
                    else //if more than 20 stored, revert to old way of doing it.
                    {
                        entries.Add(newEntry);
                    }
                }
            }
        }
#endregion
    }
}
