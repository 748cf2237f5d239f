/*
 * A list of PurchaseEntry records with the lookups IAPUser needs: add without duplicates, find or
 * remove by receipt and identifier, count or step through active-platform entries, and save or
 * load. The matching rules differ by method. Adding compares identifier and receipt, removal also
 * compares platform, and HasThisPurchase compares identifier alone.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Spring.Comms;
using Spring.Runtime.Data;

namespace SpringIAP.IAP_User
{
    public class PurchaseSet
    {
        /// <summary>
        /// Public and replaced whole on load, so a reference taken before a load no longer tracks
        /// the set.
        /// </summary>
        public List<PurchaseEntry> entries;
        object entriesLock;

        public PurchaseSet()
        {
            entries = new List<PurchaseEntry>();
            entriesLock = new object();
        }

        public void AddNewEntry(string[] data)
        {
            AddNewEntry(new PurchaseEntry(data));
        }

        /// <summary>
        /// Rejects an entry whose receipt and identifier both match an existing one, whatever its
        /// platform, and returns whether it was added.
        /// </summary>
        public bool AddNewEntry(PurchaseEntry Entry)
        {
            bool duplicatefound = false;

            for (int i = 0; i < entries.Count; i++)
            {
                if (entries[i].PurchaseData[(int)PurchaseDataType.RecieptID] == Entry.PurchaseData[(int)PurchaseDataType.RecieptID]
                  && entries[i].PurchaseData[(int)PurchaseDataType.PurchaseIdentifier] == Entry.PurchaseData[(int)PurchaseDataType.PurchaseIdentifier])
                {
                    duplicatefound = true;
                    break;
                }
            }

            if (duplicatefound == false)
            {
                entries.Add(Entry);
                return true;
            }

            return false;

        }

        /// <summary>
        /// Uses PurchaseEntry.CheckDuplicate, so the platform must match too. Only the last
        /// matching entry is removed.
        /// </summary>
        public bool TryToRemoveThisEntry(PurchaseEntry entry) // loops in reverse since probably entry will be near the end...
        {
            for (int i = entries.Count - 1; i > -1; i--)
            {
                if (entry.CheckDuplicate(entries[i]))
                {
                    entries.RemoveAt(i);
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Matches on identifier alone, so any receipt of the same product on any platform counts.
        /// </summary>
        public bool HasThisPurchase(string purchaseIdentifier)
        {
            for (int i = entries.Count - 1; i > -1; i--)
            {
                if (entries[i].GetIdentifier() == purchaseIdentifier)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first entry with this identifier and receipt on any platform, removing it if
        /// asked, or null when none matches.
        /// </summary>
        public PurchaseEntry ReturnThisEntry(string Identifier, string Reciept, bool AlsoRemoveFromList)
        {
            PurchaseEntry entry;

            for (int i = 0; i < entries.Count; i++)
            {
                entry = entries[i];
                if (entry.CheckDuplicate(Identifier, Reciept))
                {
                    if (AlsoRemoveFromList)
                    {
                        entries.Remove(entry);
                    }
                    return entry;
                }
            }

            return null;
        }

        public int GetCountForThisPlatform()
        {
            int count = 0;
            GalvoVio.PlatformName cur = GalvoVio.Flags.GetActivePlatform();
            for (int i = 0; i < entries.Count; i++)
            {
                if (cur == entries[i].platform)
                {
                    count++;
                }
            }

            return count;
        }


        /// <summary>
        /// Returns the (NumberOfEntriesRetried + 1)th active-platform entry still under MaxRetries,
        /// then increments the counter. With eligible entries A, B and C and a counter of 1, it
        /// returns B and sets the counter to 2. Once the counter reaches the eligible count, it
        /// returns null.
        /// </summary>
        public PurchaseEntry GetNextPurchasesToRetry(ref int NumberOfEntriesRetried, int MaxRetries)
        {
            GalvoVio.PlatformName cur = GalvoVio.Flags.GetActivePlatform();
            int count = 0;
            for (int i = 0; i < entries.Count; i++)
            {
                if (entries[i].AttemptsToVallidate < MaxRetries && cur == entries[i].platform)
                {

                    count++;
                    if (count > NumberOfEntriesRetried)
                    {
                            NumberOfEntriesRetried++;

                            return entries[i];
                        
                    }                    
                }
            }

            return null;
        }





        public void SavePurchaseSet(GalvoVio.Writer writer)
        {
            writer.WriteInt("s", entries.Count);
            for (int i = 0; i < entries.Count; i++)
            {
                entries[i].SaveThisPurchaseEntry(writer);
            }
        }

        /// <summary>
        /// Writes at most the last 20 entries. With 25 entries it writes a count of 20, then
        /// entries 5 through 24, dropping the oldest five.
        /// </summary>
        public void SavePurchaseSet(BinaryWriter binarywriter)
        {
            if (entries.Count > 20)
            {
                binarywriter.Write((int)20);
                for (int i = entries.Count - 20; i < entries.Count; i++)
                {
                    entries[i].SaveThisPurchaseEntry(binarywriter);
                }
            }
            else
            {
                binarywriter.Write((int)entries.Count);
                for (int i = 0; i < entries.Count; i++)
                {
                    entries[i].SaveThisPurchaseEntry(binarywriter);
                }
            }

        }



        /// <summary>
        /// Counts of 20 or fewer go through AddNewEntry and drop duplicates; larger counts are
        /// appended as read.
        /// </summary>
        public void LoadPurchaseSet(GalvoVio.Reader reader)
        {
            int count = 0;
            entries = new List<PurchaseEntry>(); // clear current list
            reader.ReadInt("s", ref count);
            for (int i = 0; i < count; i++)
            {
                PurchaseEntry entry = new PurchaseEntry(reader);
                if (count <= 20)
                {
                    AddNewEntry(entry);
                }
                else
                {
                    entries.Add(entry);
                }

            }
        }


        /// <summary>
        /// Mirrors the GalvoVio loader: a fresh list, with duplicates filtered only when the stored
        /// count is 20 or less.
        /// </summary>
        public void LoadPurchaseSet(BinaryReader binaryreader)
        {

            entries = new List<PurchaseEntry>();
            int count = binaryreader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                PurchaseEntry entry = new PurchaseEntry(binaryreader);
                if (count <= 20)
                {
                    AddNewEntry(entry);
                }
                else
                {
                    entries.Add(entry);
                }
            }
        }


    }
}
