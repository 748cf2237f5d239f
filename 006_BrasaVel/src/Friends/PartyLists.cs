using Spring.Comms;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrasaVel.Friends
{
    /// <summary>
    /// this will contain lists pf players in a party
    /// so, lists of singles, in a clan, lists of players in a roleplay party
    /// clan vs clan
    /// </summary>
    public class PartyLists
    {
        /// <summary>
        /// At most one list per PartyType is expected; lookups take the first match.
        /// </summary>
        List<PartyList> partylists;
        public PartyLists()
        {
            partylists = new List<PartyList>();
        }

        /// <summary>
        /// gets a specific party type
        /// </summary>
        /// <param name="partytype"></param>
        /// <param name="HasThisList"></param>
        /// <returns></returns>
        public PartyList GetThisParty(PartyType partytype, out bool HasThisList)
        {
            for (int i = 0; i < partylists.Count; i++)
            {
                if (partylists[i].partyType ==partytype)
                {
                    HasThisList = true;
                    return partylists[i];
                }
            }
            HasThisList = false;
            return null;
        }

        /// <summary>
        /// this will get a list of parties in which you belong to
        /// </summary>
        /// <param name="UID"></param>
        /// <param name="partiesuserisin"></param>
        public void GetPartiesContainingThisUser(string UID, out List<PartyType> partiesthisuserisin)
        {
             // Each party type is added at most once, thanks to the break after the first match.
             partiesthisuserisin = new List<PartyType>();

            for(int i = 0; i< partylists.Count; i++)
            {
                for(int j = 0; j < partylists[i].partypeople.Count; j++)
                {
                    if (UID == partylists[i].partypeople[j].SelvanexUID)
                    {
                        partiesthisuserisin.Add(partylists[i].partyType);
                        break;
                    }
                }
            }

        }

        /// <summary>
        /// this will validate all of the parties on load
        /// </summary>
        /// <param name="connectedplayers"></param>
        public void VallidateAllPartiesOnLoad(ConnectedPlayers connectedplayers)
        {
            for (int i = 0; i < partylists.Count; i++)
            {
                partylists[i].AssignRefConnectedPlayerOnLoad(connectedplayers);
            }
        }

        /// <summary>
        /// Remove this user from all parties, either permanently or just as a check
        /// as a check is to see if we remove the user, do the get friends list locally ?
        /// </summary>
        /// <param name="UIDToRemove"></param>
        /// <param name="partiesuserisin"></param>
        /// <param name="BlockRemoveCheckOnly"></param>
        public void RemoveThisUserFromAllPArties_DONOTCALL(string UIDToRemove, out List<PartyType> partiesthisuserisin, bool BlockRemoveCheckOnly = false)
        {
             // With BlockRemoveCheckOnly set, it only reports the parties and removes nothing.
             // Clan descriptor lists are not updated here.
             partiesthisuserisin = new List<PartyType>();

            for (int i = 0; i < partylists.Count; i++)
            {
                for (int j =  partylists[i].partypeople.Count -1 ; j >-1 ; j--)
                {
                    if (partylists[i].partypeople[j].SelvanexUID == UIDToRemove)
                    {
                        partiesthisuserisin.Add(partylists[i].partyType);

                        if (!BlockRemoveCheckOnly)
                        {
                            partylists[i].partypeople.RemoveAt(j);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// removes this user from a specific party
        /// </summary>
        /// <param name="UIDToRemove"></param>
        /// <param name="type"></param>
        /// <param name="partiesthisuserisin"></param>
        /// <param name="WasRemoved"></param>
        public void RemoveThisUserFromSpecificParty(string UIDToRemove, PartyType removeFromThisPartyType, out bool WasRemoved)
        {
            WasRemoved = false;

            // Removes from both the people list and, for any type other than Singles, the clan
            // descriptor.
            for (int i = 0; i < partylists.Count; i++)
            {
                if (partylists[i].partyType ==removeFromThisPartyType)
                {
                    for (int j = partylists[i].partypeople.Count - 1; j > -1; j--)
                    {
                        if (partylists[i].partypeople[j].SelvanexUID == UIDToRemove)
                        {                            
                            WasRemoved = true;

                            partylists[i].partypeople.RemoveAt(j);

                            //remove from the clans data
                            if(removeFromThisPartyType != PartyType.Singles)
                            {
                                bool removedFromClanList = partylists[i].GetClanDescriptor().RemoveThisUser(UIDToRemove);

                                if (!removedFromClanList)
                                {
                                    // Thrown when someone in a non-Singles party is missing from
                                    // the clan role lists, which breaks the expected link between
                                    // the two.
                                    throw new Exception("Somehow user is not inside the list??");
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// this will set the clan description (for clans and clan vs clan)
        /// </summary>
        /// <param name="clanName"></param>
        /// <param name="clanUID"></param>
        /// <param name="partyType"></param>
        public void SetClanDescription(string clanName, string clanUID, PartyType partyType)
        {
            int indexfound = -1;
            //check for the party
            for (int i = 0; i < partylists.Count; i++)
            {
                if (partylists[i].partyType == partyType)
                {
                    indexfound = i;
                    break;
                }
            }

            if (indexfound >-1)
            {
                //get the correct party
                partylists[indexfound].SetClanDescription(clanUID, clanName);
            }
            else
            {
                // Setting a clan description creates the party when it does not exist yet.
                PartyList newparty = new PartyList(partyType);
                newparty.SetClanDescription(clanUID, clanName);
                partylists.Add(newparty);
            }
        }

        /// <summary>
        /// this will change the clan name
        /// </summary>
        /// <param name="newclanName"></param>
        /// <param name="partyType"></param>
        /// <returns></returns>
        public bool ChangeClanName(PartyType partyType, string clanName)
        {
            //check for the party
            for (int i = 0; i < partylists.Count; i++)
            {
                if (partylists[i].partyType == partyType)
                {
                    partylists[i].ChangeClanName(clanName);
                    return true;
                }
            }

            return false;
        }


        public void ReplaceThisPixID(string OldUID, string NewUID)
        {
            for (int i = 0; i < partylists.Count; i++)
            {
                partylists[i].ReplaceThisPixID(OldUID, NewUID);
            }
        }



        /// <summary>
        /// adds a user to this party
        /// </summary>
        /// <param name="selvanexUID"></param>
        /// <param name="partytype"></param>
        public bool AddUserToParty(string selvanexUID, ConnectedPlayers connectedPlayers, PartyType partytype , PartyUserRole role, bool setPlayerRole = false)
        {
            bool correct = false;

            //if the list exists update the current one, else update one
            int indexFound = -1;

            for (int i = 0; i < partylists.Count; i++)
            {
                if (partylists[i].partyType == partytype)
                {

                    indexFound = i;
                    break;
                }
            }
            if (indexFound > -1)
            {
                
               correct = partylists[indexFound].AddUserToParty(selvanexUID, connectedPlayers ,role);

               if (setPlayerRole)                
               {
                    // setPlayerRole writes the role into the descriptor's own playerrole as well
                    // as the member lists.
                    partylists[indexFound].GetClanDescriptor().playerrole = role;
                }
                
                

            }
            else
            {
                PartyList newList = new PartyList(partytype);
                correct = newList.AddUserToParty(selvanexUID, connectedPlayers, role);

                if (setPlayerRole)
                {
                    newList.GetClanDescriptor().playerrole = role;
                }

                partylists.Add(newList);
            }
            

            return correct;
        }


        /// <summary>
        /// adds the specified user to thie party, locally
        /// </summary>
        /// <param name="SelvanexUID"></param>
        /// <param name="partytype"></param>
        public bool AddUserToParty(string SelvanexUID, ConnectedPlayers friendslist, PartyType partytype)
        {
            bool correct = false;


            //if the list exists update the current one, else update one
            int indexFound = -1;

            // Unlike the overload above, there is no break, so the last matching list wins.
            for (int i = 0; i < partylists.Count; i++)
            {
                if (partylists[i].partyType == partytype)
                {

                    indexFound = i;
                }
            }
            if (indexFound > -1)
            {
                correct=  partylists[indexFound].AddUserToParty(SelvanexUID, friendslist);

            }
            else
            {
                var newpartylist = new PartyList(partytype);
                correct = newpartylist.AddUserToParty(SelvanexUID, friendslist);

                partylists.Add(newpartylist);
            }

            return correct;
        }

        #region server

        /// <summary>
        /// this will update the users role in clans
        /// </summary>
        /// <param name="type"></param>
        /// <param name="selvanexUID"></param>
        /// <param name="role"></param>
        /// <returns></returns>
        public bool UpdatePartyUserRole(PartyType type, ConnectedPlayers connectedPlayers, string selvanexUID, PartyUserRole role, bool isSelf)
        {
            //if the list exists update the current one, else update one
            int indexFound = -1;

            for (int i = 0; i < partylists.Count; i++)
            {
                if (partylists[i].partyType == type)
                {
                    indexFound = i;
                    break;
                }
            }
            // Returns false when there is no party of this type; no party is created.
            if (indexFound > -1)
            {
               return partylists[indexFound].UpdateUserRole(selvanexUID, connectedPlayers, role, isSelf);
            }
            return false;
        }

        /// <summary>
        /// Removes such a party
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool RemoveParty(PartyType type)
        {
            bool correct = false;

            // Removes only the first party of the type.
            for (int i = 0; i < partylists.Count; i++)
            {
                if (partylists[i].partyType == type)
                {
                    correct = true;
                    partylists.RemoveAt(i);
                    break;

                }
            }

            return correct;

        }

        /// <summary>
        /// sends the request to get friends
        /// </summary>
        /// <param name="partytype"></param>
        /// <param name="SelvanexUIDs"></param>
        public bool UpdateGettingFriendNames(UserData user)
        {
            
            return BrasaVel.ServerQuery.SocialSereverQueries.ScrubNames(user.connectedPlayers, user.socialpaircontainer, user);
        }

        /// <summary>
        /// updates the party once it gets the data from the server
        /// </summary>
        /// <param name=""></param>
        public bool UpdateGetPartyFromServer(UserData user)
        {
            // Takes the results of the server query shared by the whole class; after processing,
            // the list is replaced with an empty one so the same results are not applied twice.
            if (BrasaVel.ServerQuery.SocialSereverQueries.serverreturnedparties != null && BrasaVel.ServerQuery.SocialSereverQueries.serverreturnedparties.Count > 0)
            {
               for (int i = 0; i < BrasaVel.ServerQuery.SocialSereverQueries.serverreturnedparties.Count; i++)
                    {
                        if (ServerQuery.SocialSereverQueries.serverreturnedparties[i].error == Server.ServerRequestErrorType.NoError_EverythingIsGreat)
                        {
                      
                        GotPartiesFromServer_RefreshLists(ServerQuery.SocialSereverQueries.serverreturnedparties[i].UIDs, ServerQuery.SocialSereverQueries.serverreturnedparties[i].DisplayNames, ServerQuery.SocialSereverQueries.serverreturnedparties[i].partyType, user);

                        // The account conflict status is updated only while a refresh is pending;
                        // a failed result marks the friend list as not refreshed.
                        if (AccountConflict.AccountConflictStatus.AccountNeedsToRefreshData)
                        {
                            AccountConflict.AccountConflictStatus.FriendListRefreshed = true;
                            AccountConflict.AccountConflictStatus.IsRefreshing = false;
                        }
                      
                        }
                        else
                        {
                        if (AccountConflict.AccountConflictStatus.AccountNeedsToRefreshData)
                        {
                            AccountConflict.AccountConflictStatus.FriendListRefreshed = false;
                            AccountConflict.AccountConflictStatus.IsRefreshing = false;
                        }
                        }
                   
                }

                ServerQuery.SocialSereverQueries.serverreturnedparties = new List<Party.ServerReturendPartyHolder>();

                // Marked for save whenever any results arrived, even when every result was an
                // error.
                user.ThisUserWantsToSave = true; 
            
                return true;
            }
            return false;
            
        }

        /// <summary>
        /// this will go through and refresh the locally stored friend lists
        /// </summary>
        /// <param name="SelvanexUIDs"></param>
        /// <param name="DisplayNames"></param>
        /// <param name="_partyType"></param>
        /// <param name="user"></param>
        public void GotPartiesFromServer_RefreshLists(List<string> SelvanexUIDs, List<string> DisplayNames, PartyType _partyType, UserData user)
        {
             // Only the first list of the type is validated; if none exists, one is created from
             // the server data.
             bool foundthisPlayerContainer = false;
                
                    for (int i = 0; i < partylists.Count; i++)
                    {
                        if (partylists[i].partyType == _partyType && !foundthisPlayerContainer)
                        {
                            foundthisPlayerContainer = true;
                            partylists[i].VallidatePartyList(SelvanexUIDs, DisplayNames, user);
                        }
                    }

                    if (!foundthisPlayerContainer)
                    {
                        var party = new PartyList(_partyType);
                        party.VallidatePartyList(SelvanexUIDs, DisplayNames, user);
                        partylists.Add(party);
                    }
            
        }


        #endregion

        /// <summary>
        /// save
        /// </summary>
        /// <param name="writer"></param>
        public void SavePartyLists(GalvoVio.Writer writer)
        {
            // Format: party count, then each party in order; LoadPartyLists reads the same order.
            writer.WriteInt("p", partylists.Count);

            for (int i = 0; i < partylists.Count; i++)
            {
                partylists[i].SavePartyList(writer);
            }
        }



        public void SavePartyLists(System.IO.BinaryWriter binarywriter)
        {
            binarywriter.Write( partylists.Count);

            for (int i = 0; i < partylists.Count; i++)
            {
                partylists[i].SavePartyList(binarywriter);
            }
        }
        /// <summary>
        /// loads
        /// </summary>
        /// <param name="reader"></param>
        public void LoadPartyLists(GalvoVio.Reader reader, int VersionForLoad)
        {
            int count = 0;

            reader.ReadInt("p", ref count);
            // Loading replaces all existing parties.
            partylists = new List<PartyList>();

            for(int i = 0; i < count; i++)
            {
                partylists.Add(new PartyList(reader, VersionForLoad));
            }
        }


        public void LoadPartyLists(System.IO.BinaryReader binaryreader, int VersionForLoad)
        {
            int count = 0;

            count = binaryreader.ReadInt32() ;
            partylists = new List<PartyList>();

            for (int i = 0; i < count; i++)
            {
                partylists.Add(new PartyList(binaryreader, VersionForLoad));
            }
        }
    }
}
