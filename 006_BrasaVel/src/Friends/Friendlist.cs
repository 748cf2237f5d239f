/*
 * Keeps a user's list of connected players and saves or loads that list in two binary formats.
 * Each player holds one set of social identities (social type, UID, display name). Players are
 * looked up by UID within a social type, and the Pix identity is the key for removal, renaming and
 * party checks. An incoming identity list is merged into an existing player when its UIDs match
 * exactly one player, and becomes a new player when no UID matches. Several changing methods raise
 * a caller-owned save flag by setting it to true; none clears it.
 */
using System;
using System.Collections.Generic;

namespace BrasaVel.Friends
{
	//****************
	//The class that handles a single connected player.
	//The reason I have two "layers" is in case I want to
	//store more data about a single connected player
	//Similar to the reason for having these many lists
	//Such as with PartyLists where there is one container
	//List that explains which party it belongs to
	//*****************
	public class ConnectedPlayer
	{
		//***********
		//Here we collect different names,etc.
		//that this one connected player has
		//i.e SECONDARY names,IDs
		//*********
		public BrasaVel.User.SocialPairListHolder socialdata;
		
		/// <summary>
		/// Starts with an empty identity holder; the single-identity AddNewPlayerConnection builds
		/// players this way and then adds one pair.
		/// </summary>
		public ConnectedPlayer()
		{
			socialdata = new BrasaVel.User.SocialPairListHolder();
		}

		/// <summary>
		/// Builds a player from a full identity list, adding every pair together with the given
		/// party lists.
		/// </summary>
		public ConnectedPlayer(List<SocialPair> socialPairs_UID_Name_Type, PartyLists partylists)
		{
			socialdata = new BrasaVel.User.SocialPairListHolder();

			for (int i = 0; i < socialPairs_UID_Name_Type.Count; i++)
			{
				socialdata.AddSocialType(socialPairs_UID_Name_Type[i].GetThisSocialtype(), 
				                                                         socialPairs_UID_Name_Type[i].GetDisplayName(),
                                                                         socialPairs_UID_Name_Type[i].UID, "", 
				                                                         true, partylists, false);


				// If the primary name is still empty after this pair is added, the first pair with
				// a non-empty display name fills it; e.g. names "", "Bo", "Al" leave the primary
				// as "Bo" unless adding a pair already set it.
				if (socialdata.PrimaryDisplayName.Length < 1)
				{
					if (socialPairs_UID_Name_Type[i].GetDisplayName().Length > 0)
					{
                        socialdata.PrimaryDisplayName = socialPairs_UID_Name_Type[i].GetDisplayName();

					}
				}
			}
		}
		
		/// <summary>
		/// Forwards to the holder, taking the party lists from the given user.
		/// </summary>
		public void AddSocialPair(Spring.Comms.SocialType socialtype, string DisplayName, string UID, string AccessToken, UserData user)
		{
            socialdata.AddSocialType(socialtype, DisplayName, UID, AccessToken, true, user.Partylists, false);
		}
		
		/// <summary>
		/// Loading is left entirely to the holder, which reads the fields for the given version, so
		/// the reader must already be positioned at this player's data.
		/// </summary>
		public ConnectedPlayer(GalvoVio.Reader reader, int VersionNumberForLoad)
		{
            socialdata = new BrasaVel.User.SocialPairListHolder();
            socialdata.LoadSocials(reader, VersionNumberForLoad);
		}
		
		public ConnectedPlayer(System.IO.BinaryReader binaryreader, int VersionNumberForLoad)
		{
            socialdata = new BrasaVel.User.SocialPairListHolder();
            socialdata.LoadSocials(binaryreader, VersionNumberForLoad);
		}
		
		public void SaveFriend(GalvoVio.Writer writer)
		{
            socialdata.SaveSocials(writer);
		}	
		
		public void SaveFriend(System.IO.BinaryWriter binarywriter)
		{
            socialdata.SaveSocials(binarywriter);
		}	
	}
	
	//***************
	//A special list that only contains information about hays this one player
	//is friends with.Not much, just his name
	//and PIX id (SecureID)
	//***************
	public class ConnectedPlayers
	{
		//****************
		//A good idea since we now support multiple parties
		//**************
		public List<ConnectedPlayer> connectedplayers;
        public bool HasConnectedPlayerNamesToGet;

		public ConnectedPlayers()
		{
			if (connectedplayers==null) connectedplayers = new List<ConnectedPlayer>();
		}

		//*******************
		//In case a connected player's party is empty, you remove him from the connected player
		//**********************
		public void ScrubAgainstParties(PartyLists Partylists)
		{
			//*********************
			//Here we remove all not used connected players
			//**********************
			int n = 0;
			
			// After a removal the scan restarts at 0, because RemoveConnectedPlayer may drop
			// several entries anywhere in the list and shift the indexes; n only moves past
			// players whose Pix UID is in at least one party.
			while (n < connectedplayers.Count) {
				ConnectedPlayer Friend = connectedplayers[n];
				bool hasPix;


                SocialPair mypix = Friend.socialdata.GetThisSocialPair(Spring.Comms.SocialType.Pix, out hasPix);
				List<Spring.Comms.PartyType> Parties;
				
				Partylists.GetPartiesContainingThisUser(mypix.UID,out Parties);
				
				if (Parties.Count == 0) {
					//Not used anywhere, remove from connected players
					RemoveConnectedPlayer(mypix.UID);
					n = 0;
				} else {
					n++;
				}
			}
		}

		public void UpdateConnectedPlayersList()
		{
			if (HasConnectedPlayerNamesToGet)
			{
				var isRunningServerRequest = BrasaVel.ServerQuery.ServerQueryManager.IsRunningServerRequest;
			}
		}
		
		//*****************
		//Find a specific player and update his/her name
		//*****************
		public void UpdateFriendDisplayName(string NewName, string UID, out string OldName, out bool WasChanged, ref bool ThisUserWantsToSave)
		{
			// The outputs get defaults first so the not-found path still assigns them, while the
			// save flag is only ever raised here and never cleared.
			OldName = "";
			WasChanged = false;
			
			int index = DoesAnyConnectedPlayerHaveThisID(Spring.Comms.SocialType.Pix,UID);

			if (index > -1)
			{
				OldName = connectedplayers[index].socialdata.PrimaryDisplayName;
				
				// A rename needs a found player, a new name that differs from the current primary,
				// and a new name that is neither null nor empty; e.g. renaming "Bo" to "" keeps
				// "Bo" and leaves WasChanged false.
				if (OldName != NewName)
				{
					if (NewName != null)
					{
						if (NewName.Length > 0)
						{
							//We found the name we wanted. Update it
							//That is - if it wasn't already this name
							WasChanged = true;
							connectedplayers[index].socialdata.PrimaryDisplayName = NewName;
							ThisUserWantsToSave = true;
						}
					}
				}	
			}
		}
		
		
		public ConnectedPlayer GetConnectedPlayerByID(Spring.Comms.SocialType socialtype, string UID,out bool ThisConnectedPlayerExists)
		{
			// Returns null with the flag false when no player holds this UID under this social
			// type.
			ThisConnectedPlayerExists = false;
			
			int index = DoesAnyConnectedPlayerHaveThisID(socialtype,UID);
			
			if (index > -1)
			{
				ThisConnectedPlayerExists = true;
				return connectedplayers[index];
			} else {
				return null;
			}
		}
		
		//******************
		//Loops the list of available connected players
		//to find out if this UID of the given social type is in there
		//******************
		private int DoesAnyConnectedPlayerHaveThisID(Spring.Comms.SocialType socialtype, string UID)
		{
			int reply = -1;
			bool hasSocialtype = false;
			
			// The loop does not stop at a match, so with duplicate UIDs the last matching index
			// wins, and -1 means none; players lacking this social type are skipped.
			for (int i=0;i<connectedplayers.Count;i++)
			{
				SocialPair mysocialpair = connectedplayers[i].socialdata.GetThisSocialPair(socialtype,out hasSocialtype);

				if (hasSocialtype == false)
					continue;
				
				if (UID == mysocialpair.UID)
				{
					// Match
					reply = i;
				} 
			}
			
			return reply;
		}
		
		public void AddNewPlayerConnection(List<SocialPair> socialPairs_UID_Name_Type, ref bool ThisUserWantsToSave, UserData thisuser,
		                                   bool DoNotChangeDisplayNameIfDifferent = false)
		{
			bool haspix = false;



			// An identity list without a Pix pair is ignored entirely.
			for (int i = 0; i < socialPairs_UID_Name_Type.Count; i++)
			{
				if (socialPairs_UID_Name_Type[i].GetThisSocialtype() == Spring.Comms.SocialType.Pix)
				{
					haspix = true;
				}
			}

			// Has no pix, exit.
			if (haspix == false)
			{
				return;
			}

			// Each association pairs an existing player index (X) with the index of the incoming
			// pair it matched (Y); e.g. incoming [Pix "A", other "B"] against player 2 holding Pix
			// "A" gives one entry (2, 0).
			List<GalvoVio.Vector2Int> socialTypePlayerAssociations = new List<GalvoVio.Vector2Int>();

			for (int i = 0; i < socialPairs_UID_Name_Type.Count; i++)
			{
				for (int j = 0; j < connectedplayers.Count; j++)
				{
					if (connectedplayers[j].socialdata.AlreadyHasThisUID(socialPairs_UID_Name_Type[i].GetThisSocialtype(),
					    													  socialPairs_UID_Name_Type[i].UID,
                                                                              socialPairs_UID_Name_Type[i].GetDisplayName(),
                                                                              DoNotChangeDisplayNameIfDifferent))
					{
						GalvoVio.Vector2Int socialTypePlayerAssociation = new GalvoVio.Vector2Int(j, i);

						socialTypePlayerAssociations.Add(socialTypePlayerAssociation);
					}
				}
			}
			

			// With no match, the whole list becomes a new player, its display names are requested
			// from the server, and the save flag is raised.
			if (socialTypePlayerAssociations.Count == 0)
			{
				ConnectedPlayer player = new ConnectedPlayer(socialPairs_UID_Name_Type, thisuser.Partylists);

				connectedplayers.Add(player);

				BrasaVel.ServerQuery.ServerQueryManager.GetDisplayNames(player);
                
                ThisUserWantsToSave = true;

				return;
			}

			// With one match, every other incoming pair is added to that player, so in the example
			// above "B" joins player 2 and the flag is raised.
			if (socialTypePlayerAssociations.Count == 1)
			{
				for (int i = 0; i < socialPairs_UID_Name_Type.Count; i++)
				{
					if (i == socialTypePlayerAssociations[0].Y)
					{
						continue;
					}
					else
					{
                        connectedplayers[socialTypePlayerAssociations[0].X].AddSocialPair(socialPairs_UID_Name_Type[i].GetThisSocialtype(),
                                                                                          socialPairs_UID_Name_Type[i].GetDisplayName(),
                                                                                          socialPairs_UID_Name_Type[i].UID,
                                                                                          "",
                                                                                          thisuser);

						ThisUserWantsToSave = true;
					}
				}

				return;
			}

			// Multiple Connected Player Associations

			bool beingUsedBetweenDifferentPlayers = false;

			// Any two associations naming different players set the flag, and in that case nothing
			// is merged.
			for (int i = 0; i < socialTypePlayerAssociations.Count; i++)
			{
				for (int j = 0; j < socialTypePlayerAssociations.Count; j++)
				{
					if (socialTypePlayerAssociations[i].X != socialTypePlayerAssociations[j].X)
					{
						// Being used across different players.
						beingUsedBetweenDifferentPlayers = true;
					}
				}
			}

			// When every match points at one player, each incoming pair that was not itself
			// matched is added to that player.
			if (beingUsedBetweenDifferentPlayers == false)
			{
				for (int i = 0; i < socialPairs_UID_Name_Type.Count; i++)
				{
					bool FoundItInSocialTypeAssociations = false;

					for (int j = 0; j < socialTypePlayerAssociations.Count; j++)
					{
						if (socialTypePlayerAssociations[j].Y == i)
						{
							FoundItInSocialTypeAssociations = true;
						}
					}

					if (FoundItInSocialTypeAssociations == false)
					{
						connectedplayers[socialTypePlayerAssociations[0].X].AddSocialPair(socialPairs_UID_Name_Type[i].GetThisSocialtype(),
                                                                                          socialPairs_UID_Name_Type[i].GetDisplayName(),
                                                                                          socialPairs_UID_Name_Type[i].UID,
						                                                                  socialPairs_UID_Name_Type[i].GetDisplayName(),
						                                                                  thisuser);
					}
				}
			}
			else
			{
				// Cannot tell which is the most correct.
			}

		}

	    public bool PixIDWasChanged(string OLDPixID, string NewPixID,PartyLists partylists)
		{
			// The party lists are updated before the player's own Pix pair. True comes back once
			// the first Pix pair in the player's pair list gets the new UID. False comes back when
			// no player had the old UID or no Pix pair is listed.
			int index = DoesAnyConnectedPlayerHaveThisID(Spring.Comms.SocialType.Pix, OLDPixID);

			if (index > -1)
			{


				partylists.ReplaceThisPixID(OLDPixID, NewPixID);

				List<SocialPair> socialpairs = new List<SocialPair>();

				socialpairs = connectedplayers[index].socialdata.GetAllAvaialbleSocialPairs();

				for (int i = 0; i < socialpairs.Count; i++)
				{
					if (socialpairs[i].GetThisSocialtype() == Spring.Comms.SocialType.Pix)
					{
						socialpairs[i].UID = NewPixID;
						return true;
					}
				}
			}

			return false;
		}

		public bool AddNewPlayerConnection(Spring.Comms.SocialType socialtype, string UID, string DisplayName, ref bool ThisUserWantsToSave, UserData thisuser)
		{
			// Adds a player only when no player holds this UID for this type, and returns whether
			// one was added.
			int index = DoesAnyConnectedPlayerHaveThisID(socialtype, UID);

			if (index == -1)
			{
				//********************
				//This is a new player, add him
				//********************
				ConnectedPlayer player = new ConnectedPlayer();
				player.AddSocialPair(socialtype, DisplayName, UID, "", thisuser);

				ThisUserWantsToSave = true;

				connectedplayers.Add(player);
				return true;
			}

			return false;
		}

		public void UpdateDisplayName(string UID, Spring.Comms.SocialType socialtype, string DisplayName, bool ForceOverwritePrimary)
		{
			//**************
			//Find out if the player we want to update already exists in my friendlist
			//If he does, set a flag to true.
			//Then you just need to update his name.
			//If the player doesn't exist, the flag remains false.
			//**************
			bool MyIDWasAlreadyInMyFriendsList = false;
			
			// Only the first player whose holder reports this UID is updated, because the flag
			// makes later matches pass over the update.
			for (int i=0;i<connectedplayers.Count;i++)
			{
				if (connectedplayers[i].socialdata.AlreadyHasThisUID(socialtype,UID,DisplayName, false))
				{
					if (MyIDWasAlreadyInMyFriendsList == false)
					{
						MyIDWasAlreadyInMyFriendsList = true;

						bool dontCare;

						// The name goes onto the player's Pix pair whatever social type matched.
						// It replaces the primary only when that is empty or ForceOverwritePrimary
						// is set, and the Pix pair is then marked as registered with the server.
						SocialPair socialPair = connectedplayers[i].socialdata.GetThisSocialPair(Spring.Comms.SocialType.Pix, out dontCare);
						socialPair.SetDisplayName(DisplayName);

						if (connectedplayers[i].socialdata.PrimaryDisplayName.Length < 1 ||
						    ForceOverwritePrimary)
						{
							connectedplayers[i].socialdata.PrimaryDisplayName = DisplayName;
						}

                        socialPair.RegisteredWithServer = true;
					}
				}
			}
		}

		public void RemoveConnectedPlayer(string UID)
		{
			// Walks backwards so that RemoveAt does not shift entries still to be visited, which
			// lets every player with this Pix UID be removed.
			for (int i = connectedplayers.Count - 1; i > -1; --i)
			{
				if (connectedplayers[i].socialdata.AlreadyHasThisUID(Spring.Comms.SocialType.Pix, UID, "", true))
				{
					connectedplayers.RemoveAt(i);
				}
			}
		}
		
        public void SaveConnectedPlayers(GalvoVio.Writer writer)
		{
			// The count is written first so the loader knows how many players to read, and the "f"
			// key must match LoadConnectedPlayers.
			writer.WriteInt("f",connectedplayers.Count);
			
			for (int i=0;i<connectedplayers.Count;i++) {
				connectedplayers[i].SaveFriend(writer);
			}
		}
		
		public void SaveConnectedPlayers(System.IO.BinaryWriter binarywriter)
		{
			// Same layout as the keyed writer: an Int32 count, then each player in list order.
			binarywriter.Write(connectedplayers.Count);

			for (int i=0;i<connectedplayers.Count;i++) {
				connectedplayers[i].SaveFriend(binarywriter);
			}
		}
		
        public void LoadConnectedPlayers(GalvoVio.Reader reader, int VersionNumberFromLoad)
		{
	    	int NumFriends = 0;
	    	
	    	reader.ReadInt("f",ref NumFriends);

			// The existing list is discarded rather than merged with the loaded players.
			connectedplayers = new List<ConnectedPlayer>();

			for (int i = 0; i < NumFriends; i++)
			{
				ConnectedPlayer player = new ConnectedPlayer(reader, VersionNumberFromLoad);
				
				connectedplayers.Add(player);
			}
		}	
	
		public void LoadConnectedPlayers(System.IO.BinaryReader binaryreader, int VersionNumberFromLoad)
		{
			int NumFriends = 0;

			// A zero or negative count leaves the list empty.
			NumFriends = binaryreader.ReadInt32();

			connectedplayers = new List<ConnectedPlayer>();


			for (int i=0;i<NumFriends;i++)
			{
				ConnectedPlayer player = new ConnectedPlayer (binaryreader, VersionNumberFromLoad);
				
				connectedplayers.Add(player);
			}
		}
	}
}
