/*
 * Holds one clan's membership as four UID lists split by role (leaders, admins, members, pending).
 * It also holds the clan's name and id, whether the local player belongs to it, and that player's
 * role in it. Lookups and role changes search the lists in the fixed order leaders, admins,
 * members, pending. A role change removes the UID from whichever list holds it and adds it to the
 * list for the new role. The same field order is written and read by two save paths, one through
 * GalvoVio writer/reader and one through BinaryWriter/BinaryReader. The pending list is written
 * and read only at version 15 and above, so the writer's SocialManagerMain.VersionNumber and the
 * loader's VersionForLoad must agree for the data to read back.
 */
using System;
using System.Collections.Generic;
using BrasaVel.Server;
using Spring.Comms;
using System.IO;

namespace BrasaVel.User
{
    public class ClanDescriptor
    {
        /// <summary>
        /// represents the clan id name phrase string that is unique
        /// </summary>
		public string ClanName;
        /// <summary>
        /// represents the ClanID as given by the platform
        /// </summary>
		public string ClanID;
        /// <summary>
        /// Did this group of clans appear in searches of clans for this user, implying they are in this user
        /// This list helps to determine if they belong to other clans
        /// </summary>
        public bool ClanContainsPlayer;
        /// <summary>
        /// Stores the player role frmo the perspective of this clan, instead of the playerrole variable that tells an entirely different role
        /// that is not the responsibility of the player
        /// </summary>
        public PartyUserRole playerrole;
        /// <summary>
        /// UID lists for each role. A UID is expected in at most one list, because lookups stop at
        /// the first list that holds it and RemoveThisUser removes only the first match.
        /// </summary>
        public List<string> PixUIDS_OfLeaders;
        public List<string> PixUIDS_OfAdmins;
        public List<string> PixUIDS_OfMembers;
        public List<string> PixUIDS_OfPending;

        public ClanDescriptor()
        {
            // A party that is no clan (the friends list) has an empty name and id, which the
            // BinaryWriter save needs.
            ClanName = "";
            ClanID = "";
            PixUIDS_OfLeaders = new List<string>();
            PixUIDS_OfAdmins = new List<string>();
            PixUIDS_OfMembers = new List<string>();
            PixUIDS_OfPending = new List<string>();
        }

        /// <summary>
        /// Counts leaders, admins and members but not pending users; for example 1 leader, 2
        /// admins, 5 members and 3 pending give 8.
        /// </summary>
        public int MemberCount
        {
            get
            {
                return (PixUIDS_OfLeaders.Count + PixUIDS_OfAdmins.Count + PixUIDS_OfMembers.Count);
            }
        }
        /// <summary>
        /// Returns the role of the first list holding UID, checking leaders first. A UID found in
        /// no list also gets Pending, so the result cannot tell a pending user from someone outside
        /// the clan; IsUserInAnyOfTheList makes that distinction.
        /// </summary>
        public PartyUserRole GetPlayerRole(string UID)
        {
            for (int i = 0; i < PixUIDS_OfLeaders.Count; i++)
            {
                if (PixUIDS_OfLeaders[i] == UID)
                {
                    return (PartyUserRole.Leader);
                }
            }
            for (int i = 0; i < PixUIDS_OfAdmins.Count; i++)
            {
                if (PixUIDS_OfAdmins[i] == UID)
                {
                    return (PartyUserRole.Admin);
                }
            }
            for (int i = 0; i < PixUIDS_OfMembers.Count; i++)
            {
                if (PixUIDS_OfMembers[i] == UID)
                {
                    return (PartyUserRole.Member);
                }
            }
            for(int i = 0; i < PixUIDS_OfPending.Count; i++)
            {
                if(PixUIDS_OfPending[i] == UID)
                {
                    return (PartyUserRole.Pending);
                }
            }
            return (PartyUserRole.Pending);
        }
        /// <summary>
        /// True if UID is in any of the four lists, pending included. The string == comparison is
        /// ordinal, so case must match exactly.
        /// </summary>
        public bool IsUserInAnyOfTheList(string UID)
        {
            for (int i = 0; i < PixUIDS_OfLeaders.Count; i++)
            {
                if (PixUIDS_OfLeaders[i] == UID)
                {
                    return (true);
                }
            }
            for (int i = 0; i < PixUIDS_OfAdmins.Count; i++)
            {
                if (PixUIDS_OfAdmins[i] == UID)
                {
                    return (true);
                }
            }
            for (int i = 0; i < PixUIDS_OfMembers.Count; i++)
            {
                if (PixUIDS_OfMembers[i] == UID)
                {
                    return (true);
                }
            }
            for (int i = 0; i < PixUIDS_OfPending.Count; i++)
            {
                if (PixUIDS_OfPending[i] == UID)
                {
                    return true;
                }
            }
            return (false);
        }
        /// <summary>
        /// Removes only the first occurrence, searching leaders, admins, members, then pending, and
        /// returns true as soon as one is removed. A copy of the same UID in a later list stays
        /// where it is.
        /// </summary>
        public bool RemoveThisUser(string UID)
        {
            for (int i = 0; i < PixUIDS_OfLeaders.Count; i++)
            {
                if (PixUIDS_OfLeaders[i] == UID)
                {
                    // Returning straight after RemoveAt stops the loop before it would step past
                    // the element that shifted into index i.
                    PixUIDS_OfLeaders.RemoveAt(i);
                    return (true);
                }
            }
            for (int i = 0; i < PixUIDS_OfAdmins.Count; i++)
            {
                if (PixUIDS_OfAdmins[i] == UID)
                {
                    PixUIDS_OfAdmins.RemoveAt(i);
                    return (true);
                }
            }
            for (int i = 0; i < PixUIDS_OfMembers.Count; i++)
            {
                if (PixUIDS_OfMembers[i] == UID)
                {
                    PixUIDS_OfMembers.RemoveAt(i);
                    return (true);
                }
            }
            for (int i = 0; i < PixUIDS_OfPending.Count; i++)
            {
                if (PixUIDS_OfPending[i] == UID)
                {
                    PixUIDS_OfPending.RemoveAt(i);
                    return (true);
                }
            }
            return (false);
        }

        /// <summary>
        /// Moves a user who is already in some list to the list for role, appending at its end; a
        /// UID in no list returns false and nothing changes, so this cannot add new users. For
        /// example, a pending UID updated to Admin leaves the pending list and becomes the last
        /// admin. Only when isSelf is true is the cached playerrole updated as well.
        /// </summary>
        public bool UpdateUserRole(string UID, PartyUserRole role, bool isSelf = false)
        {
            bool found = IsUserInAnyOfTheList(UID);
            if (!found)
            {
                return (false);
            }
            RemoveThisUser(UID);
            // A role value matching none of the cases adds the UID to no list, so after
            // RemoveThisUser the user is in no list while true is still returned.
            switch (role)
            {
                case PartyUserRole.Leader:
                    PixUIDS_OfLeaders.Add(UID);
                    break;
                case PartyUserRole.Admin:
                    PixUIDS_OfAdmins.Add(UID);
                    break;
                case PartyUserRole.Member:
                    PixUIDS_OfMembers.Add(UID);
                    break;
                case PartyUserRole.Pending:
                    PixUIDS_OfPending.Add(UID);
                    break;
            }
            if (isSelf)
            {
                playerrole = role;
            }
            return (true);
        }

        /// <summary>
        /// Writes name, id, membership flag, role as an int, then each list as a count followed by
        /// its UIDs, all under the same key. LoadClanDescriptor must read them back in exactly this
        /// order.
        /// </summary>
        public void SaveClanDescriptor(GalvoVio.Writer writer)
        {
            writer.WriteString("p", ClanName);
            writer.WriteString("p", ClanID);
            writer.WriteBool("p", ClanContainsPlayer);
            writer.WriteInt("p", (int)playerrole);
            writer.WriteInt("p", PixUIDS_OfLeaders.Count);
            for (int i = 0; i < PixUIDS_OfLeaders.Count; i++)
            {
                writer.WriteString("p", PixUIDS_OfLeaders[i]);
            }
            writer.WriteInt("p", PixUIDS_OfAdmins.Count);
            for (int i = 0; i < PixUIDS_OfAdmins.Count; i++)
            {
                writer.WriteString("p", PixUIDS_OfAdmins[i]);
            }
            writer.WriteInt("p", PixUIDS_OfMembers.Count);
            for (int i = 0; i < PixUIDS_OfMembers.Count; i++)
            {
                writer.WriteString("p", PixUIDS_OfMembers[i]);
            }
            // The pending list is appended only when the running version is 15 or higher,
            // mirroring the VersionForLoad >= 15 check on load. Data written below 15 must be
            // loaded with a version below 15, or the loader will take the following values in the
            // stream as the pending count and UIDs.
            if(SocialManagerMain.VersionNumber >= 15)
            {
                writer.WriteInt("p", PixUIDS_OfPending.Count);
                for(int i = 0; i < PixUIDS_OfPending.Count; i++)
                {
                    writer.WriteString("p", PixUIDS_OfPending[i]);
                }
            }
        }
        /// <summary>
        /// Same layout as the GalvoVio save. BinaryWriter writes each string with a length prefix
        /// and each int as four bytes, so this pairs only with the BinaryReader overload of
        /// LoadClanDescriptor.
        /// </summary>
        public void SaveClanDescriptor(BinaryWriter binarywriter)
        {
            binarywriter.Write(ClanName);
            binarywriter.Write(ClanID);
            binarywriter.Write(ClanContainsPlayer);
            binarywriter.Write((int)playerrole);
            binarywriter.Write(PixUIDS_OfLeaders.Count);
            for (int i = 0; i < PixUIDS_OfLeaders.Count; i++)
            {
                binarywriter.Write(PixUIDS_OfLeaders[i]);
            }
            binarywriter.Write(PixUIDS_OfAdmins.Count);
            for (int i = 0; i < PixUIDS_OfAdmins.Count; i++)
            {
                binarywriter.Write(PixUIDS_OfAdmins[i]);
            }
            binarywriter.Write(PixUIDS_OfMembers.Count);
            for (int i = 0; i < PixUIDS_OfMembers.Count; i++)
            {
                binarywriter.Write(PixUIDS_OfMembers[i]);
            }
            if (SocialManagerMain.VersionNumber >= 15)
            {
                binarywriter.Write(PixUIDS_OfPending.Count);
                for (int i = 0; i < PixUIDS_OfPending.Count; i++)
                {
                    binarywriter.Write(PixUIDS_OfPending[i]);
                }
            }
        }

        /// <summary>
        /// Reads the fields in save order and replaces all four lists with fresh ones, so no
        /// earlier membership survives a load. An empty UID throws a plain Exception, which stops
        /// the load after the earlier fields have already been overwritten.
        /// </summary>
        public void LoadClanDescriptor(GalvoVio.Reader reader, int VersionForLoad)
        {
            reader.ReadString("p", ref ClanName);
            reader.ReadString("p", ref ClanID);
            reader.ReadBool("p", ref ClanContainsPlayer);
            int tmp = 0;
            reader.ReadInt("p", ref tmp);
            // The stored int is cast back without a range check, so any value read becomes a
            // PartyUserRole.
            playerrole = (PartyUserRole)tmp;
            PixUIDS_OfLeaders = new List<string>();
            PixUIDS_OfAdmins = new List<string>();
            PixUIDS_OfMembers = new List<string>();
            PixUIDS_OfPending = new List<string>();
            int sizeLeader = 0;
            reader.ReadInt("p", ref sizeLeader);
            for (int i = 0; i < sizeLeader; i++)
            {
                string tmpstr = string.Empty;
                reader.ReadString("p", ref tmpstr);
                if (String.IsNullOrEmpty(tmpstr))
                {
                    throw new System.Exception();
                }
                else
                {
                    PixUIDS_OfLeaders.Add(tmpstr);
                }
            }
            int sizev2 = 0;
            reader.ReadInt("p", ref sizev2);
            for (int i = 0; i < sizev2; i++)
            {
                string tmpstr2 = string.Empty;
                reader.ReadString("p", ref tmpstr2);
                if (String.IsNullOrEmpty(tmpstr2))
                {
                    throw new System.Exception();
                }
                else
                {
                    PixUIDS_OfAdmins.Add(tmpstr2);
                }
            }
            int size = 0;
            reader.ReadInt("p", ref size);
            for (int i = 0; i < size; i++)
            {
                string tmpstr = string.Empty;
                reader.ReadString("p", ref tmpstr);
                if (String.IsNullOrEmpty(tmpstr))
                {
                    throw new System.Exception();
                }
                else
                {
                    PixUIDS_OfMembers.Add(tmpstr);
                }
            }
            // VersionForLoad is the version the data was saved with, not the running one; below 15
            // the pending list stays empty.
            if (VersionForLoad >= 15)
            {
                int tmpint = 0;
                reader.ReadInt("p", ref tmpint);
                for (int i = 0; i < tmpint; i++)
                {
                    string tmpstr = string.Empty;
                    reader.ReadString("p", ref tmpstr);
                    if (String.IsNullOrEmpty(tmpstr))
                    {
                        throw new System.Exception();
                    }
                    else
                    {
                        PixUIDS_OfPending.Add(tmpstr);
                    }
                }
            }
        }

        /// <summary>
        /// BinaryReader counterpart of the load above, with the same order and the same empty-UID
        /// check. ReadString and ReadInt32 throw at the end of the stream rather than returning
        /// defaults.
        /// </summary>
        public void LoadClanDescriptor(BinaryReader binaryreader, int VersionForLoad)
        {
            ClanName = binaryreader.ReadString();
            ClanID = binaryreader.ReadString();
            ClanContainsPlayer = binaryreader.ReadBoolean();
            int tmp = 0;
            tmp = binaryreader.ReadInt32();
            playerrole = (PartyUserRole)tmp;
            PixUIDS_OfLeaders = new List<string>();
            PixUIDS_OfAdmins = new List<string>();
            PixUIDS_OfMembers = new List<string>();
            PixUIDS_OfPending = new List<string>();
            int sizeLeader = 0;
            sizeLeader = binaryreader.ReadInt32();
            for (int i = 0; i < sizeLeader; i++)
            {
                string tmpstr = string.Empty;
                tmpstr = binaryreader.ReadString();
                if (String.IsNullOrEmpty(tmpstr))
                {
                    throw new System.Exception();
                }
                else
                {
                    PixUIDS_OfLeaders.Add(tmpstr);
                }
            }
            int sizev2 = 0;
            sizev2 = binaryreader.ReadInt32();
            for (int i = 0; i < sizev2; i++)
            {
                string tmpstr2 = string.Empty;
                tmpstr2 = binaryreader.ReadString();
                if (String.IsNullOrEmpty(tmpstr2))
                {
                    throw new System.Exception();
                }
                else
                {
                    PixUIDS_OfAdmins.Add(tmpstr2);
                }
            }
            int size = 0;
            size = binaryreader.ReadInt32();
            for (int i = 0; i < size; i++)
            {
                string tmpstr = string.Empty;
                tmpstr = binaryreader.ReadString();
                if (String.IsNullOrEmpty(tmpstr))
                {
                    throw new System.Exception();
                }
                else
                {
                    PixUIDS_OfMembers.Add(tmpstr);
                }
            }
            if (VersionForLoad >= 15)
            {
                int tmpint = 0;
                tmpint = binaryreader.ReadInt32();
                for (int i = 0; i < tmpint; i++)
                {
                    string tmpstr = string.Empty;
                    tmpstr = binaryreader.ReadString();
                    if (String.IsNullOrEmpty(tmpstr))
                    {
                        throw new System.Exception();
                    }
                    else
                    {
                        PixUIDS_OfPending.Add(tmpstr);
                    }
                }
            }
        }
    }
}
