/*
 * Holds the old and new ids of an account merge together with the socials to carry across, and
 * saves and loads them through GalvoVio. When the server answers without error and with a true
 * result, the SocialUser pair returned by the manager takes the new id as its UID. Saving writes
 * the new id before the old one, then a count and one type, UID and token triple per social;
 * loading reads them in the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrasaVel.Server;
using Spring.Comms;

namespace BrasaVel.User
{
    /// <summary>
    /// Carries an account merge from OldSelvanexID to NewSelvanexID. The socials to move are held
    /// in three parallel lists, with type, UID and access token at the same index.
    /// </summary>
    class GhostAccounts
    {
        public delegate void DEL_ServerResponseToGhostAccount(ServerRequestResponse resp, bool result);

        public string OldSelvanexID;
        public string NewSelvanexID;
        public List<SocialType> SocialsToUpdate;
        public List<string> SocialsUIDToUpdate;
        public List<string> SocialsAccessTokens;
        SocialManagerMain manager;

        public GhostAccounts(string oldID, string newID, SocialManagerMain inManager)
        {
            SocialsToUpdate = new List<SocialType>();
            SocialsUIDToUpdate = new List<string>();
            SocialsAccessTokens = new List<string>();
            OldSelvanexID = oldID;
            NewSelvanexID = newID;

            manager = inManager;
        }
        /// <summary>
        /// A transport error only logs to the console. A response with no error but a false result
        /// changes nothing.
        /// </summary>
        void ServerResponseToGhostAccount(ServerRequestResponse resp, bool result)
        {
            if (resp.error == ServerRequestErrorType.NoError)
            {
                if (result) // if our request did go through just fine
                {
                    bool found;

                    SocialPair currentsocial = manager.getThisSocialPair(SocialType.SocialUser, out found);

                    // Only the SocialUser pair is given the new id here; the entries in
                    // SocialsToUpdate are not touched by this handler.
                    currentsocial.UID = NewSelvanexID;
                }
            }
            else
            {
                System.Console.WriteLine("Ghosting failed miserably probably no server connection");
            }
        }

        public void SaveGhostAccounts(GalvoVio.Writer writer)
        {
            writer.Write("g", NewSelvanexID);
            writer.Write("g", OldSelvanexID);
            // If the three lists differ in length, the count becomes 0 and no entries are written.
            // For example, lengths 2, 2 and 1 save as an empty set, while 2, 2 and 2 save two
            // triples.
            int count = SocialsToUpdate.Count() == SocialsUIDToUpdate.Count() && SocialsToUpdate.Count() == SocialsAccessTokens.Count() ? SocialsToUpdate.Count() : 0;
            writer.Write("g", count);
            for (int i = 0; i < count; i++)
            {
                writer.Write("g", (int)SocialsToUpdate[i]);
                writer.Write("g", SocialsUIDToUpdate[i]);
                writer.Write("g", SocialsAccessTokens[i]);
            }
        }
        /// <summary>
        /// Appends to the existing lists rather than replacing them, so entries already in this
        /// instance stay and the loaded ones follow them.
        /// </summary>
        public void LoadGhostAccounts(GalvoVio.Reader reader)
        {
            reader.ReadString("g", ref NewSelvanexID);
            reader.ReadString("g", ref OldSelvanexID);
            int count = 0;
            reader.ReadInt("g", ref count);
            for (int i = 0; i < count; i++)
            {
                int socialtype = 0;
                string tmppixuid = null;
                string tmpaccesstoken = null;
                reader.ReadInt("g", ref socialtype);
                reader.ReadString("g", ref tmppixuid);
                reader.ReadString("g", ref tmpaccesstoken);
                SocialsToUpdate.Add((SocialType)socialtype);
                SocialsUIDToUpdate.Add(tmppixuid);
                SocialsAccessTokens.Add(tmpaccesstoken);
            }
        }
    }
}
