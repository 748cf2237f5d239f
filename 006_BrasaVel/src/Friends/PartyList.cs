using Spring.Comms;
using BrasaVel.User;
using System;
using System.Collections.Generic;
using System.Linq;


namespace BrasaVel.Friends
{
    /// <summary>
    /// list of players in a certain party
    /// </summary>
    public class PartyList
    {
        /// <summary>
        /// tells you the type of party
        /// </summary>
        public PartyType partyType;

        /// <summary>
        /// list of people in this party
        /// </summary>
        public List<PartyPerson> partypeople;

        /// <summary>
        /// if it is a clan type, it'll have a clan name
        /// </summary>
        ClanDescriptor ClanDescriptor;


       /// <summary>
       /// Upper bound on party size; nothing in this class checks it when people are added.
       /// </summary>
       int PartyLimit;


        /// <summary>
        /// Save format version; saving writes PartyLimit only at version 2, and loading reads it
        /// only when above 1, so both checks must move together.
        /// </summary>
        int Version = 2;
        public PartyList(PartyType _partyType)
        {
            
            partyType = _partyType;
            partypeople = new List<PartyPerson>();
            ClanDescriptor = new ClanDescriptor();
            PartyLimit = GetDefaultPartyLimit(_partyType);

        }

        /// <summary>
        /// Default size per party type: Singles gets 10, Clan and Clans get 5, any other type gets
        /// 4.
        /// </summary>
        public static int GetDefaultPartyLimit(PartyType type)
        {
            switch(type)
            {
                case PartyType.Singles:
                    return 10;
                case PartyType.Clan:
                case PartyType.Clans:
                    return 5;
                default:
                    return 4;

            }
        }



        /// <summary>
        /// this will set the clan descriptions
        /// </summary>
        /// <param name="clanUID"></param>
        /// <param name="clanName"></param>
        public void SetClanDescription(string clanUID, string clanName)
        {
            ClanDescriptor.ClanID = clanUID;
            ClanDescriptor.ClanName = clanName;
        }



        /// <summary>
        /// changes the clan name
        /// </summary>
        /// <param name="newClanName"></param>
        public void ChangeClanName(string newClanName)
        {
            ClanDescriptor.ClanName = newClanName;
        }
       

        public void SetPeopleLimitForThisParty(int newLimit)
        {
            PartyLimit = newLimit;
        }
        public int GetPeopleLimitForThisParty()
        {
            return PartyLimit;
        }

        /// <summary>
        /// gets something to get the clan descriptor
        /// </summary>
        /// <returns></returns>
        public ClanDescriptor GetClanDescriptor()
        {
            return ClanDescriptor; 
        }


        /// <summary>
        /// Changes every entry with the old UID to the new one; the clan descriptor's member and
        /// leader lists are not touched here.
        /// </summary>
        public void ReplaceThisPixID(string OldUID, string NewUID)
        {
            for (int t = 0; t < partypeople.Count; t++)
            {
                if (partypeople[t].SelvanexUID == OldUID)
                {
                    partypeople[t].SelvanexUID = NewUID;
                }
            }
          
        }


        /// <summary>
        /// this is here so that you can find out if someone is our of a certain Social type, in another part of the party
        /// this will not add the person to the party..
        /// </summary>
        /// <param name="UID"></param>
        /// <param name="user"></param>
        /// <returns></returns>
        public bool HasThisUser(string UID, SocialType social, UserData user)
        {
            // For the Selvanex_Software type a direct UID match is enough; for every type the
            // linked friend entry is also checked, so a person can match through any social
            // account they have.
            for (int t = 0; t < partypeople.Count; t++)
            {
                if (social == SocialType.Selvanex_Software)
                {
                    if (partypeople[t].SelvanexUID == UID)
                    {
                        return true;
                    }
                }

                // This can fill in a missing friend link as a side effect of the lookup.
                ConnectedPlayer connectedplayer = partypeople[t].GetRef_friendEntry(user);
                if (connectedplayer != null)
                {
                    if (connectedplayer.socialdata.AlreadyHasThisUID(social, UID, string.Empty))
                    {
                        return true;
                    }
                }
               
            }

            return false;

        }

    

        /// <summary>
        /// assign the correct person to the social data locally
        /// </summary>
        public void AssignRefConnectedPlayerOnLoad(ConnectedPlayers connectedplayers )
        {
            // Links are not saved, so they are rebuilt after load; people with no matching
            // connected player keep a null link.
            for (int t = 0; t < partypeople.Count; t++)
            {
                bool resultfound = false;
                ConnectedPlayer player = connectedplayers.GetConnectedPlayerByID(SocialType.Selvanex_Software,partypeople[t].SelvanexUID, out resultfound);

                if (resultfound)
                {
                    partypeople[t].SetRef_friendEntry(player);
                }
            }
        }
        /// <summary>
        /// The role is recorded only when the person was newly added, so a duplicate add leaves the
        /// clan lists as they are.
        /// </summary>
        public bool AddUserToParty(string SelvanexUID, ConnectedPlayers connectedPlayers  ,PartyUserRole role)
        {
            bool correct = false;

            if (AddUserToParty(SelvanexUID, connectedPlayers))
            {
                switch(role)
                {
                    case PartyUserRole.Member:
                        ClanDescriptor.PixUIDS_OfMembers.Add(SelvanexUID);
                        break;
                    case PartyUserRole.Leader:
                        ClanDescriptor.PixUIDS_OfLeaders.Add(SelvanexUID);
                        break;
                    case PartyUserRole.Admin:
                        ClanDescriptor.PixUIDS_OfAdmins.Add(SelvanexUID);
                        break;
                    case PartyUserRole.Pending:
                        ClanDescriptor.PixUIDS_OfPending.Add(SelvanexUID);
                        break;


                }

                correct = true;

            }

            //validate party whenever the user is added to it..
            ValidateParty(SelvanexUID,connectedPlayers,ClanDescriptor);
                

            return correct;
        }


        /// <summary>
        /// True only when the UID is in the connected players and in one of the clan descriptor's
        /// role lists.
        /// </summary>
        bool ValidateParty(string selvanexUID, ConnectedPlayers connectedPlayers, BrasaVel.User.ClanDescriptor clanDescriptor)
        {
            bool PlayerConnectionIsOK = false;
            bool ClanIsOK = false;
            connectedPlayers.GetConnectedPlayerByID(SocialType.Selvanex_Software, selvanexUID, out PlayerConnectionIsOK);
            
            ClanIsOK = clanDescriptor.IsUserInAnyOfTheList(selvanexUID);

            if (PlayerConnectionIsOK && ClanIsOK)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public int GetPlayerCount()
        {
            return partypeople.Count;
        }

        /// <summary>
        /// The first leader in the clan descriptor, or null when the party has none.
        /// </summary>
        public string GetLeader()
        {
            if (ClanDescriptor.PixUIDS_OfLeaders.Count > 0)
            {
                return ClanDescriptor.PixUIDS_OfLeaders[0];
            }
            return null;
        }

        /// <summary>
        /// updates the users role inside the party
        /// </summary>
        /// <param name="selvanexId"></param>
        /// <param name="connectedPlayers"></param>
        /// <param name="role"></param>
        /// <returns></returns>
        public bool UpdateUserRole(string selvanexId, ConnectedPlayers connectedPlayers, PartyUserRole role, bool isSelf = false)
        {
            // Returns false when the player is not connected or the clan descriptor has no entry
            // to update.
            bool result = false;
            bool hasthisUser = false;
            ConnectedPlayer player = connectedPlayers.GetConnectedPlayerByID(SocialType.Selvanex_Software, selvanexId, out hasthisUser);
         
           if (hasthisUser)
            {
               bool userIsInClanList = ClanDescriptor.UpdateUserRole(selvanexId, role, isSelf);

               if (userIsInClanList)
                {
                    return true;
                }
            }
            return result;
            
        }



        /// <summary>
        /// this will add a person to the list, locally, if it's unique
        /// </summary>
        /// <param name="playerSelvanexID"></param>
        public bool AddUserToParty(string SelvanexUID, ConnectedPlayers frienslist)
        {
            for (int t =0; t < partypeople.Count; t++)
            {
                if (partypeople[t].SelvanexUID == SelvanexUID)
                {
                    return false;
                }
            }
            PartyPerson partyperson = new PartyPerson(SelvanexUID);
            //if it gets to here it means the friend(s) are unique and we can add them to it
            partypeople.Add(partyperson);

            //find the connected player in the centralized friend list..
            bool resultfound = false;
            // The lookup result is ignored and a null link is filled in later by
            // GetRef_friendEntry.
            partyperson.SetRef_friendEntry(frienslist.GetConnectedPlayerByID(SocialType.Selvanex_Software, SelvanexUID, out resultfound));
            
            return true;
        }


        /// <summary>
        /// this will validate te people in this party, because we get the list from the server
        /// </summary>
        /// <param name="SelvanexUIDs"></param>
        /// <param name="displayNames"></param>
        public void VallidatePartyList( List<string> SelvanexUIDs, List<string> displayNames, UserData user)
        {
            //remove any people in the party that doesn't match..
            for (int t = partypeople.Count-1; t > -1; t--)
            {
                bool found = false;
                //scoped to quickly search to see if they are on the list..
                for (int q = 0; q < SelvanexUIDs.Count; q++)
                {
                    if (SelvanexUIDs[q] == partypeople[t].SelvanexUID)
                    {
                        found = true;
                    }
                }
                if (!found)
                {
                    // Raises the global scrub flag before the entry is dropped.
                    partypeople[t].SetScrubParties(true);
                    partypeople.RemoveAt(t);
                }
            }


            // Duplicate UIDs from the server are added only once, because each addition is then
            // found by later passes.
            for (int t = 0; t < SelvanexUIDs.Count; t++)
            {
                bool found = false;
                for (int q = 0; q < partypeople.Count; q++)
                {
                    if(partypeople[q].SelvanexUID == SelvanexUIDs[t])
                    {
                        found = true;
                    }
                }

                //add the user that wasn't there..
                if (!found)
                {
                    PartyPerson person = new PartyPerson(SelvanexUIDs[t]);
                    partypeople.Add(person);

                    bool foundthisguy = false;
                    user.connectedPlayers.GetConnectedPlayerByID(SocialType.Selvanex_Software, SelvanexUIDs[t], out foundthisguy);

                    // Unknown players get a connection with the server's display name, and names
                    // are marked for a later fetch.
                    if (!foundthisguy)
                    {
                        //add the new player to the friend list, the uid will not display correctly, until, you launch the friend connecter page, which will
                        //refresh the names again
                        SocialPair thispair = new SocialPair(SocialType.Selvanex_Software, SelvanexUIDs[t], displayNames[t]);
                        List<SocialPair> thispairasalist = new List<SocialPair>();
                        thispairasalist.Add(thispair);
                        user.connectedPlayers.AddNewPlayerConnection(thispairasalist, ref user.ThisUserWantsToSave, user, false);
                        user.connectedPlayers.HasConnectedPlayerNamesToGet = true;
                    }

                    person.SetRef_friendEntry(user.connectedPlayers.GetConnectedPlayerByID(SocialType.Selvanex_Software, SelvanexUIDs[t], out foundthisguy));
                }
            }
        }

        /// <summary>
        /// save this party
        /// </summary>
        /// <param name="writer"></param>
        public void SavePartyList(GalvoVio.Writer writer)
        {
            // Field order here is the file format: type, count, people, clan descriptor, then the
            // limit. The loaders read in the same order.
            writer.WriteInt("p",(int)partyType);

            writer.WriteInt("p",partypeople.Count);

            for (int i = 0; i < partypeople.Count; i++)
            {
                partypeople[i].SavePartyPerson(writer);
            }

            ClanDescriptor.SaveClanDescriptor(writer);

            if (Version == 2)
            {
                writer.WriteInt("p", PartyLimit);
            }
        }


        public void SavePartyList(System.IO.BinaryWriter binarywriter)
        {
            binarywriter.Write((int)partyType);

            binarywriter.Write(partypeople.Count);

            for (int i = 0; i < partypeople.Count; i++)
            {                
                partypeople[i].SavePartyPerson(binarywriter);
            }

            ClanDescriptor.SaveClanDescriptor(binarywriter);

            if (Version == 2)
            {
                binarywriter.Write(PartyLimit);
            }
        }

        /// <summary>
        /// loads this party
        /// </summary>
        /// <param name="reader"></param>
        public PartyList(GalvoVio.Reader reader, int VersionForLoad)
        {
            int count = 0;

            reader.ReadInt("p", ref count);
            partyType = (PartyType)count;
            //get the array size
            reader.ReadInt("p", ref count);
            partypeople = new List<PartyPerson>();

            for (int i = 0; i < count; i++)
            {
                partypeople.Add(new PartyPerson(reader));
            }

            ClanDescriptor = new ClanDescriptor();
            ClanDescriptor.LoadClanDescriptor(reader, VersionForLoad);

            if (Version > 1)
            {
                reader.ReadInt("p", ref PartyLimit);
            }
        }


        /// <summary>
        /// loads this party
        /// </summary>
        /// <param name="reader"></param>
        public PartyList(System.IO.BinaryReader binaryreader, int VersionForLoad)
        {
            int count = 0;

            count= binaryreader.ReadInt32();
            partyType = (PartyType)count;
            //get the array size
            count = binaryreader.ReadInt32();
            partypeople = new List<PartyPerson>();

            for (int i = 0; i < count; i++)
            {
                partypeople.Add(new PartyPerson(binaryreader));
            }

            ClanDescriptor = new ClanDescriptor();
            ClanDescriptor.LoadClanDescriptor(binaryreader, VersionForLoad);

            if (Version > 1)
            {
                PartyLimit = binaryreader.ReadInt32();
            }
        }
    }
}
