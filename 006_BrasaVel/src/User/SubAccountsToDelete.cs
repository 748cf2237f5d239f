/*
 * Keeps the sub-accounts that still have to be deleted on the server, each as a SocialPair of
 * social type and UID. Adding skips an entry whose UID and type are already listed. Removal goes
 * by UID alone. Both raise the caller's save flag through a ref bool when they change the list.
 * DeleteAllFromServer passes each entry to ServerQueryManager. Save and load write a count and
 * then each pair, in a named-key format and in a BinaryWriter format.
 */
using System;
using System.Collections.Generic;


namespace BrasaVel.User
{
    class SubAccountsToDelete
    {
        List<SocialPair> subaccountswaitingtobedeletedfromserver;

        public SubAccountsToDelete()
        {
            subaccountswaitingtobedeletedfromserver = new List<SocialPair>();
        }


        /// <summary>
        /// Removal matches on UID only, so every entry with that UID goes, whatever its social
        /// type.
        /// </summary>
        public void RemovePendingDeleteRequest(string DeleteThisUID, ref bool ThisUserWantsToSave)
        {
            // Walks backwards so RemoveAt does not skip the element that shifts into the freed
            // slot.
            for (int i = subaccountswaitingtobedeletedfromserver.Count-1; i > -1; --i)
            {
                if (subaccountswaitingtobedeletedfromserver[i].UID == DeleteThisUID)
                {
                    subaccountswaitingtobedeletedfromserver.RemoveAt(i);
                    // The flag is only ever set to true here, never cleared, so a caller's earlier
                    // true survives a call that removes nothing.
                    ThisUserWantsToSave = true;
                }
            }
        }

        public void AddNewSubAccountToDelete(string SubAccount, Spring.Comms.SocialType socialtype, ref bool ThisUserWantsToSave)
        {
            bool subaccountalreadythere = false;

            for (int i = 0; i < subaccountswaitingtobedeletedfromserver.Count; ++i)
            {
                // Duplicates need both the same UID and the same social type. The same UID under
                // two types gives two entries.
                if (subaccountswaitingtobedeletedfromserver[i].UID == SubAccount && subaccountswaitingtobedeletedfromserver[i].GetThisSocialtype() == socialtype)
                    subaccountalreadythere = true;
            }

            if (!subaccountalreadythere)
            {
                ThisUserWantsToSave = true;
                // The new pair carries only the type and UID. The last two constructor arguments
                // are passed as empty strings.
                SocialPair newsubaccount = new SocialPair(socialtype, SubAccount, "", "");
                subaccountswaitingtobedeletedfromserver.Add(newsubaccount);
            }
        }

        /// <summary>
        /// Hands every sub-account on the list to the server queue; each leaves the list once the
        /// server has deleted it.
        /// </summary>
        public void DeleteAllFromServer(UserData user)
        {
            for (int i = 0; i < subaccountswaitingtobedeletedfromserver.Count; ++i)
            {
                // Entries are taken by index in list order, and the list itself is not modified in
                // this loop.
                BrasaVel.ServerQuery.ServerQueryManager.DeleteSpecificSubAccountFromServer(subaccountswaitingtobedeletedfromserver[i].GetThisSocialtype(), subaccountswaitingtobedeletedfromserver[i].UID, user);
            }
        }

        public void LoadSubAccountsToDelete(GalvoVio.Reader reader, int VersionNumberForLoad)
        {
            // The list is reset before reading, so stale entries never mix with loaded ones.
            subaccountswaitingtobedeletedfromserver = new List<SocialPair>();
            int NumToLoad = 0;


            // The count sits under key "s" and must match what SaveSubAccountsToDelete writes.
            reader.ReadInt("s", ref NumToLoad);
            for (int i = 0; i < NumToLoad; ++i)
            {
                SocialPair newsocialpair = new SocialPair(reader, VersionNumberForLoad);
                subaccountswaitingtobedeletedfromserver.Add(newsocialpair);

            }
        }

        public void LoadSubAccountsToDelete(System.IO.BinaryReader binaryreader, int VersionNumberForLoad)
        {


            subaccountswaitingtobedeletedfromserver = new List<SocialPair>();
            int NumToLoad = 0;

            // The BinaryReader format has no key, so the count must be the first Int32 at the
            // reader's current position.
            NumToLoad = binaryreader.ReadInt32();

            for (int i = 0; i < NumToLoad; ++i)
            {
                SocialPair newsocialpair = new SocialPair(binaryreader, VersionNumberForLoad);
                subaccountswaitingtobedeletedfromserver.Add(newsocialpair);

            }

        }

        public void SaveSubAccountsToDelete(GalvoVio.Writer writer)
        {
            // The count goes first, then each SocialPair writes itself, in the order the loaders
            // read them back.
            writer.WriteInt("s", subaccountswaitingtobedeletedfromserver.Count);

            for (int i = 0; i < subaccountswaitingtobedeletedfromserver.Count; ++i)
            {
                subaccountswaitingtobedeletedfromserver[i].SaveSocialPair(writer);
            }
        }

        public void SaveSubAccountsToDelete(System.IO.BinaryWriter binarywriter)
        {

            // Mirrors the named-key save. The count is a raw Int32 that LoadSubAccountsToDelete
            // reads with ReadInt32.
            binarywriter.Write(subaccountswaitingtobedeletedfromserver.Count);

            for (int i = 0; i < subaccountswaitingtobedeletedfromserver.Count; ++i)
            {
                subaccountswaitingtobedeletedfromserver[i].SaveSocialPair(binarywriter);
            }
        }

    }
}
