/*
 * Keeps a saved queue of social accounts waiting for the server to resolve them, each with the
 * party types it should join once resolved. AddPendingConnection either merges a new party type
 * into an existing entry, matched by social type and UID, or creates an entry and sends one server
 * request for it. When a server response arrives, GetThisUserAndRemoveThemFromPendingList matches
 * it on the original social type and UID, takes the entry off the queue and hands it back to the
 * caller. Both classes save and load in two formats with the same order: a count of party types,
 * one byte per type, then the social pair.
 */
using BrasaVel.ServerQuery;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrasaVel.Friends
{
    /// <summary>
    /// One account awaiting resolution, plus the party types it is to be added to, which
    /// TryToAddToThisParty keeps free of duplicates.
    /// </summary>
    public class PendingConnection
    {
        public SocialPair LocalSocialPair;

        public List<Spring.Comms.PartyType> partiestoaddthisplayerto;

        public PendingConnection(SocialPair socialpair, Spring.Comms.PartyType party)
        {
            partiestoaddthisplayerto = new List<Spring.Comms.PartyType>();
            partiestoaddthisplayerto.Add(party);

            LocalSocialPair  = new SocialPair(socialpair);
        }

        /// <summary>
        /// Reads in the order SavePendingConnection writes: count, one byte per party type, then
        /// the social pair; the version is used only by the social pair load.
        /// </summary>
        public PendingConnection(GalvoVio.Reader reader, int VersionForLoad)
        {
            int temp = 0;
             partiestoaddthisplayerto = new List<Spring.Comms.PartyType>();
            reader.ReadInt("p", ref temp);

            byte byte_temp = 0;
            for (int i = 0; i < temp; i++)
            {

                // Party types are kept as one byte each, so a save and load gives back the same
                // value only for enum values from 0 to 255.
                reader.ReadByte("p", ref byte_temp);
                partiestoaddthisplayerto.Add((Spring.Comms.PartyType)byte_temp);
            }

            LocalSocialPair  = new SocialPair();
            LocalSocialPair.LoadSocialPair(reader, VersionForLoad);
        }


        /// <summary>
        /// Binary counterpart of the reader constructor; it must read in the same order as the
        /// binary SavePendingConnection writes.
        /// </summary>
        public PendingConnection(System.IO.BinaryReader binaryreader, int VersionForLoad)
        {
            int temp = 0;
            partiestoaddthisplayerto = new List<Spring.Comms.PartyType>();
            temp = binaryreader.ReadInt32();

            byte byte_temp = 0;
            for (int i = 0; i < temp; i++)
            {

                byte_temp=binaryreader.ReadByte();
                partiestoaddthisplayerto.Add((Spring.Comms.PartyType)byte_temp);
            }

            LocalSocialPair = new SocialPair();
            LocalSocialPair.LoadSocialPair(binaryreader, VersionForLoad);
        }


        /// <summary>
        /// returns if we have this social pair
        /// </summary>
        /// <param name="_socialpair"></param>
        /// <returns></returns>
        public bool IsThisUser(SocialPair _socialpair)
        {
            // Two pairs count as the same user only when both social type and UID are equal;
            // display names play no part.
            if ((LocalSocialPair.GetThisSocialtype() == _socialpair.GetThisSocialtype() ) &&
                (LocalSocialPair.UID == _socialpair.UID))
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// adds to this pending connection
        /// </summary>
        /// <param name="party"></param>
        public bool TryToAddToThisParty(Spring.Comms.PartyType party)
        {
            // The loop runs to the end even after a match. For example, with the list [Clan],
            // adding Clan returns false, while adding Singles gives [Clan, Singles] and returns
            // true.
            bool foundExactMatch = false;
            for (int i = 0; i < partiestoaddthisplayerto.Count; i++)
            {
                if (partiestoaddthisplayerto[i]== party)
                {
                    foundExactMatch = true;
                }
            }

            if (!foundExactMatch)
            {
                partiestoaddthisplayerto.Add(party);
                return true;
            }
            return false;
        }

        /// <summary>
        /// checks if this group is the pending
        /// </summary>
        /// <param name="serverpendingfriend"></param>
        /// <returns></returns>
        public bool IsThisPendingServerConnection(ServerQuery.Friend.GetPixIDFromSubaccountResponse serverpendingfriend)
        {
            // Matches on the response's original social type and UID, the same keys IsThisUser
            // uses for local pairs.
            if (LocalSocialPair.GetThisSocialtype() == serverpendingfriend.OriginalSocialType && LocalSocialPair.UID == serverpendingfriend.OriginalUID)
            {
                return true;
            }
            return false;
        }

        public void SavePendingConnection(GalvoVio.Writer writer)
        {
            // Field order here must mirror both load constructors.
            writer.WriteInt("p", partiestoaddthisplayerto.Count);

            for (int i = 0; i < partiestoaddthisplayerto.Count; i++)
            {
                writer.WriteByte("p", (byte)partiestoaddthisplayerto[i]);
            }

            LocalSocialPair.SaveSocialPair(writer);
        }


        public void SavePendingConnection(System.IO.BinaryWriter binarywriter)
        {
            binarywriter.Write(partiestoaddthisplayerto.Count);

            for (int i = 0; i < partiestoaddthisplayerto.Count; i++)
            {
                binarywriter.Write( (byte)partiestoaddthisplayerto[i]);
            }

            LocalSocialPair.SaveSocialPair(binarywriter);
        }
    }

    /// <summary>
    /// this will hold these pending connections
    /// </summary>
    public class PendingConnections
    {
        /// <summary>
        /// Entries stay unique by social type and UID as long as additions go through
        /// AddPendingConnection, which merges into a match instead of appending.
        /// </summary>
        List<PendingConnection> pendingconnections;
        public PendingConnections()
        {
            pendingconnections = new List<PendingConnection>();
        }


        /// <summary>
        /// resends the server request for every pending connection
        /// </summary>
        public void ForceResendPendingConnectionRequest()
        {
            // Sends one request per entry, always passing true as the second argument, whereas
            // AddPendingConnection passes the caller's flag.
            for (int i = 0; i < pendingconnections.Count; i++)
            {
                BrasaVel.ServerQuery.ServerQueryManager.GetFreindDataFromServer(pendingconnections[i].LocalSocialPair, true);
            }
        }

        /// <summary>
        /// adds a pending connection, or adds the party to an existing one
        /// </summary>
        /// <param name="socialpair"></param>
        /// <param name="party"></param>
        public bool AddPendingConnection(SocialPair socialpair, Spring.Comms.PartyType party, bool AlsoSendFriendRequest)
        {
            // Returns true when a new entry is created, or when an existing entry gains a party
            // type it lacked; repeating the same pair and party returns false and sends nothing.
            bool Success = false;

            bool alreadyExists = false;
            //try to add it
            for (int i = 0; i < pendingconnections.Count; i++)
            {
                if (pendingconnections[i].IsThisUser(socialpair))
                {
                    alreadyExists = true;
                    if (pendingconnections[i].TryToAddToThisParty(party))
                    {
                        Success = true;
                    }
                }
            }

            // The server is contacted only for a brand-new entry; merges into an existing one stay
            // local.
            if (!alreadyExists)
            {
                pendingconnections.Add(new PendingConnection(socialpair, party));
                BrasaVel.ServerQuery.ServerQueryManager.GetFreindDataFromServer(socialpair ,AlsoSendFriendRequest );
                
                Success = true;
            }
            return Success;
        }

        /// <summary>
        /// gets the pending connection matching the server response and removes it from the pending list
        /// </summary>
        /// <param name="serverpendingfriend"></param>
        /// <returns></returns>
        public PendingConnection GetThisUserAndRemoveThemFromPendingList(BrasaVel.ServerQuery.Friend.GetPixIDFromSubaccountResponse serverpendingfriend)
        {
            PendingConnection ReturnUser = null;
            // Walks backwards so that RemoveAt does not skip entries. Every match is removed, and
            // if several match, the one returned is the one nearest the front.
            for (int i = pendingconnections.Count - 1; i > -1; i--)
            {
                if (pendingconnections[i].IsThisPendingServerConnection(serverpendingfriend))
                {
                    ReturnUser = pendingconnections[i];
                    pendingconnections.RemoveAt(i);
                }
            }

            // Null when no pending entry matched the response.
            return ReturnUser;
        }

        /// <summary>
        /// save
        /// </summary>
        /// <param name="writer"></param>
        public void SavePendingPlayers(GalvoVio.Writer writer)
        {
            // Count first, then each entry, matching what LoadPendingPlayers reads.
            writer.WriteInt("p", pendingconnections.Count);
            for (int i = 0; i < pendingconnections.Count; i++)
            {
                pendingconnections[i].SavePendingConnection(writer);
            }
        }

        public void SavePendingPlayers(System.IO.BinaryWriter binarywriter)
        {
             binarywriter.Write( pendingconnections.Count);
            for (int i = 0; i < pendingconnections.Count; i++)
            {
                pendingconnections[i].SavePendingConnection(binarywriter);
            }
        }


        /// <summary>
        /// load
        /// </summary>
        /// <param name="reader"></param>
        public void LoadPendingPlayers(GalvoVio.Reader reader, int VersionForLoad)
        {
            int count = 0;
            // Loading replaces the whole list, dropping anything held before.
            pendingconnections = new List<PendingConnection>();

            reader.ReadInt("p", ref count);

            for (int i = 0; i < count; i++)
            {
                pendingconnections.Add(new PendingConnection(reader, VersionForLoad));
            }
        }
        public void LoadPendingPlayers(System.IO.BinaryReader binaryreader, int VersionForLoad)
        {

            int count = 0;

            pendingconnections = new List<PendingConnection>();

             count =binaryreader.ReadInt32() ;

            for (int i = 0; i < count; i++)
            {
                pendingconnections.Add(new PendingConnection(binaryreader, VersionForLoad));
            }
        }
    }
}
