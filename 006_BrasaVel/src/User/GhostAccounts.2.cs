/*
 * Records a move from an old Selvanex id to a new one, together with the socials that need
 * updating, and saves or loads that record through the GalvoVio writer and reader. Each entry is
 * read from the three lists at the same index and is saved as one type, UID and token triple. A
 * server-response handler can copy the new id onto the manager's stored Selvanex pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalvoVio;
using Spring;
using BrasaVel.Friends;
using BrasaVel.Server;
using Spring.Comms;
using BrasaVel.User;

namespace BrasaVel.User
{
	/// <summary>
	/// Holds the old and new Selvanex ids plus three parallel lists of socials, their UIDs and
	/// access tokens, which must keep equal lengths.
	/// </summary>
	class GhostAccounts
	{
		public string OldSelvanexID;
		public string NewSelvanexID;

		public List<SocialType> SocialsToUpdate;
		public List<string> SocialsUIDToUpdate;
		public List<string> SocialsAccessTokens;

		/// <summary>
		/// The social manager whose Selvanex pair the response handler updates.
		/// </summary>
		SocialManagerMain manager;
		public GhostAccounts (string oldID, string newID, SocialManagerMain inManager)
		{
			SocialsToUpdate = new List<SocialType>();
			SocialsUIDToUpdate = new  List<string>();
			SocialsAccessTokens = new List<string>();
			OldSelvanexID = oldID;
			NewSelvanexID = newID;
			manager = inManager;
		}

		public delegate void DEL_ServerResponseToGhostAccount(ServerRequestResponse resp, bool result);
		/// <summary>
		/// On success with a true result, points the stored Selvanex pair at NewSelvanexID; on any
		/// server error nothing changes.
		/// </summary>
		void ServerResponseToGhostAccount(ServerRequestResponse resp, bool result)
		{
			if (resp.error == ServerRequestErrorType.None) {

				if (result == true) {
					bool foundsocial = false;

					SocialPair thispair = manager.getThisSocialPair (SocialType.Selvanex, out foundsocial);
					if (foundsocial) {
						if (thispair.UID != NewSelvanexID) {
							thispair.UID = NewSelvanexID;
						}
					}

				}

			} else { 
				Console.WriteLine ("Ghosting failed miserably probably no server connection");

			}
		}

		public void SaveGhostAccounts(Writer writer)
		{

			// The new id is written before the old one, and LoadGhostAccounts reads them back in
			// that same order.
			writer.Write ("g", NewSelvanexID);
			writer.Write ("g", OldSelvanexID);

			// If the three lists differ in length, the count is written as 0 and no entries are
			// saved. With lengths 2, 2 and 2, it writes 2 triples of int type, UID and token.
			int count = (SocialsToUpdate.Count() == SocialsUIDToUpdate.Count() && SocialsToUpdate.Count() == SocialsAccessTokens.Count()) ? SocialsToUpdate.Count() : 0;
			writer.Write ("g",count);
			for(int i = 0;i<count;i++)
			{
				writer.Write ("g", (int)SocialsToUpdate[i]);
				writer.Write ("g", SocialsUIDToUpdate[i]);
				writer.Write ("g", SocialsAccessTokens[i]);

			}
		
		}

		public void LoadGhostAccounts(Reader reader)
		{
			reader.ReadString ("g", ref NewSelvanexID);
			reader.ReadString ("g", ref OldSelvanexID);

			int count = 0;
			// Entries are appended to the current lists without clearing them first, so loading
			// into an object that already holds entries adds to those entries.
			reader.ReadInt ("g", ref count);
			for (int i = 0; i < count; i++) {
				int SocialsToUpdateInt = 0;
				string SocialsUIDToUpdateString= null;
				string SocialsAccessTokensString = null;

				reader.ReadInt ("g",ref SocialsToUpdateInt);
				reader.ReadString("g",ref SocialsUIDToUpdateString);
			reader.ReadString("g",ref SocialsAccessTokensString);

				SocialsToUpdate.Add ((SocialType)SocialsToUpdateInt);
				SocialsUIDToUpdate.Add (SocialsUIDToUpdateString);
				SocialsAccessTokens.Add (SocialsAccessTokensString);
			}

		}
	}
}
