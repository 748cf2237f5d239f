/*
 * Handles messages arriving from the PixBox server for one user and persists the results.
 * GotMessageFromServer drops any message whose id is already in ConsumedMessages_UID or already
 * held in retrievedmessages, then dispatches on the message type: friend, name, clan and
 * party-invite messages change UserData straight away, may raise a notification, and have their id
 * recorded as consumed, while any other type is stored in retrievedmessages. The consumed-id list
 * is what stops a redelivered message being applied twice; SetMessageToConsume and
 * ConsumeRecievedMessageUID add and remove ids in it and raise the caller's save flag when they
 * change it. Both lists can be saved and loaded through a keyed Writer/Reader or a
 * BinaryWriter/BinaryReader, each as a count followed by the items.
 */
using GalvoVio;
using SEngine.Utils;
using Spring.Comms;
using Spring.DataBinding.Data;
using BrasaVel.Friends;
using BrasaVel.PixBox.Messages;
using BrasaVel.User.Invites;
using BrasaVel.User.PixBox;
using System;
using System.Collections.Generic;
using System.IO;
using TRC_Helper.Notifications;

namespace BrasaVel.User.PixBox
{
    public class PixMessages
    {
        public List<LocalRecievedPixMessage> retrievedmessages; // where the pix messages live for a short period. 
 
        /// <summary>
        /// Ids of messages already handled; GotMessageFromServer ignores any incoming message whose
        /// id appears here.
        /// </summary>
        public List<string> ConsumedMessages_UID;

        public PixMessages()
        {           
            retrievedmessages = new List<LocalRecievedPixMessage>();
            ConsumedMessages_UID  = new List<string>();
        }

        /// <summary>
        /// Walks backwards so RemoveAt does not shift items not yet visited, which lets it remove
        /// every copy of the id; the save flag is raised only if something was removed and is never
        /// cleared here.
        /// </summary>
        internal void ConsumeRecievedMessageUID(string UIDToDelete, ref bool ThisPlayerWantsToSave)
        {
            // this is used when we send a message back to the server to say that we have recieved this messages.
            for (int i = ConsumedMessages_UID.Count - 1; i > -1; i--)
            {
                if (ConsumedMessages_UID[i] == UIDToDelete)
                {
                    ConsumedMessages_UID.RemoveAt(i);
                    ThisPlayerWantsToSave = true;
                } 
            }
        }

        /// <summary>
        /// Adds the id only when it is not already listed, and raises the save flag only on an
        /// actual add.
        /// </summary>
        public void SetMessageToConsume(string UIDToDelete, ref bool ThisPlayerWantsToSave)
        {
            bool isConsumedMessage = false;
            for (int i = 0; i < ConsumedMessages_UID.Count; i++)
            {
                if (ConsumedMessages_UID[i] == UIDToDelete)
                {
                    isConsumedMessage = true;
                }
            }
            if (!isConsumedMessage)
            {
                ThisPlayerWantsToSave = true;
                ConsumedMessages_UID.Add(UIDToDelete);
            }
        }

        public void GotMessageFromServer(LocalRecievedPixMessage message, UserData user)
        {
            // first we need to check to see if we already have this message from the last recieved message setup and if so, bonkers.
            for (int i = 0; i < ConsumedMessages_UID.Count; i++)
            {
                if (ConsumedMessages_UID[i] == message.MessageUID)
                {
                    return; // we consumed this message alredy 
                }
            }

            for (int i = 0; i < retrievedmessages.Count; i++)
            {
                if(retrievedmessages[i].MessageUID == message.MessageUID)
                {
                    return; // we need to return as we already dah. 
                }
            }

            // The type string is mapped to an enum value; each branch below handles one value, and
            // the final else keeps anything else for later.
            GenericPixBoxBaseMessageType MessageType = MessageTypeStrings.GetStringToGenericPixBoxBaseMessageType(message.PixMessageType);
            if (MessageType == GenericPixBoxBaseMessageType.RequestAddToFriend)
            {
                // The sender is added to the Friend party under PixBox with the payload passed
                // alongside the sender id; the same payload is shown in the notification as the
                // sender's name.
                List<SocialPair> socials = new List<SocialPair>();
                socials.Add(new SocialPair(SocialType.PixBox, message.SenderUID, message.PayLoad, ""));

                user.AddFriend(socials, PartyType.Friend, false);
                
                // Recording the id as consumed is what makes a redelivery of this message return
                // early at the top.
                ConsumedMessages_UID.Add(message.MessageUID);

                TRC_Helper.TRC_Main.notificationmanager.AddNewNotifications(new NotificationInfo(message.PayLoad + " Added you as a friend", NotificationType.Normal));

            }
            else if (MessageType == GenericPixBoxBaseMessageType.RemoveFriend)
            {
                bool found;
                List<PartyType> allpartytypesthisuseris;
                user.Partylists.GetPartiesContainingThisUser(message.SenderUID, out allpartytypesthisuseris);
                
                List<PartyType> removedfromlist = new List<PartyType>();

                // The heading lists the parties as "FrndRmove#1!3!".
                foreach (string party in message.PayLoadHeading.Substring(message.PayLoadHeading.IndexOf('#') + 1).Split('!', StringSplitOptions.RemoveEmptyEntries))
                {
                    // With the heading in the comment above, the text after '#' is "1!3!", which
                    // splits to "1" and "3" (the trailing empty item is dropped), giving party
                    // types 1 and 3; if there is no '#', IndexOf returns -1 and the whole heading
                    // is split. An item that is not a number makes int.Parse throw.
                    removedfromlist.Add((PartyType)int.Parse(party));
                }

                for (int i = 0; i < removedfromlist.Count; i++)
                {                   
                    user.RemoveFriendByUID(message.SenderUID, removedfromlist[i], out found, false);
                }

                ConsumedMessages_UID.Add(message.MessageUID);
            }
            else if (MessageType == GenericPixBoxBaseMessageType.MessageDELETECONSUMED)
            {
                // this dude told us to delete a message we consumed and we are trying to get rid of it. 
                ConsumedMessages_UID.Add(message.MessageUID);
            }
            else if (MessageType == GenericPixBoxBaseMessageType.MessageNameChanged)
            {
                string PlayerWhoChangedTheirName;
                bool FoundFriend = false;
                // The payload is the new display name; the call reports the friend's previous name
                // through PlayerWhoChangedTheirName and may raise the user's save flag through the
                // ref argument.
                user.connectedPlayers.UpdateFriendDisplayName(message.PayLoad, message.SenderUID, out PlayerWhoChangedTheirName, out FoundFriend, ref user.ThisUserWantsToSave);

                if (FoundFriend)
                {
                    TRC_Helper.TRC_Main.notificationmanager.AddNewNotifications(new NotificationInfo(PlayerWhoChangedTheirName + " CHANGED THEIR NAME TO " + message.PayLoad, NotificationType.Normal));
                }

                ConsumedMessages_UID.Add(message.MessageUID);
            }

            else if (MessageType == GenericPixBoxBaseMessageType.ClanJoinRequest)
            {
                // The heading is split on '#': item 0 is the party type as its number and item 1
                // the clan id; the payload carries the requesting player's id with a prefix that
                // StripPrepend removes.
                string[] headings = message.PayLoadHeading.Split('#');
                // If item 0 matches no type number below AllParties, the type stays at the value
                // just below AllParties. Example: a heading starting "2#" selects (PartyType)2.
                PartyType thisType = PartyType.AllParties - 1;

                // find the headings 
                for (int j = 0; j < (int)PartyType.AllParties; j++)
                {
                    PartyType CurrentType = (PartyType)j;
                    if (j.ToString() == headings[0])
                    {
                        thisType = CurrentType;
                        break;
                    }
                }

                string ClanUID = headings[1];

                bool foundclan;
                PartyList thisClan = user.Partylists.GetThisParty(thisType, out foundclan);
                bool GuildUIDMatches = false;

                if (foundclan)
                {
                    // Only a request for the clan the user holds under that type is applied; the
                    // new player is added as a connection and as a party member right away, with
                    // only a PixBox id known.
                    if ((thisClan.GetClanDescriptor().ClanID == ClanUID))
                    {
                        GuildUIDMatches = true;
                        // the below line is incase our clan information isn;t complete. We just add the player 
                        // they will then be updated when they log in :D
                        SocialPairListHolder socia = new SocialPairListHolder();
                        string NewPlayerUID = SocialTypes.StripPrepend(message.PayLoad);
                        socia.AddSocialType(SocialType.PixBox, "", NewPlayerUID, "", true, user.Partylists);
                        user.connectedPlayers.AddNewPlayerConnection(socia.GetAllAvaialbleSocialPairs(),ref user.ThisUserWantsToSave, user, false);
                        user.Partylists.AddUserToParty(NewPlayerUID, user.connectedPlayers, thisType);

                    }

                    if (!GuildUIDMatches)
                    {
                        // Clearing foundclan on a mismatched clan id also suppresses the
                        // notification below.
                        foundclan = false;
                    }
                }
                
                // Only a user at Officer role or higher is told about the request; the id is
                // recorded as consumed whether or not the clan matched.
                if (foundclan && (thisClan.GetClanDescriptor().playerrole >= PartyUserRole.Officer))
                {
                    TRC_Helper.TRC_Main.notificationmanager.AddNewNotifications(new NotificationInfo("Your guild has a new join request", NotificationType.Normal));
                }
                ConsumedMessages_UID.Add(message.MessageUID);
                


            }            
            else if (MessageType == GenericPixBoxBaseMessageType.ClanJoinResponse)
            {
                // Same heading layout as a join request, type number then clan id; the payload
                // names the affected player.
                string[] headings = message.PayLoadHeading.Split('#');
                PartyType thisType = PartyType.AllParties - 1;

                // find the headings 
                for (int j = 0; j < (int)PartyType.AllParties; j++)
                {
                    PartyType CurrentType = (PartyType)j;
                    if (j.ToString() == headings[0])
                    {
                        thisType = CurrentType;
                        break;
                    }
                }

                string ClanUID = headings[1];

                bool foundclan;
                PartyList thisClan = user.Partylists.GetThisParty(thisType, out foundclan);
                bool PlayerAccepted = false;
                string response = "";
                bool ClanJoinRejected = false;

                if (foundclan)
                {
                    if ((thisClan.GetClanDescriptor().ClanID == ClanUID))
                    {
                        string MyPixUID = SocialTypes.StripPrepend(message.PayLoad);
                        // Read before any removal: if that player is still Potential, the response
                        // is treated as a rejection rather than a kick or leave.
                        if (thisClan.GetClanDescriptor().GetPlayerRole(MyPixUID) == PartyUserRole.Potential)
                        {
                            ClanJoinRejected = true;
                        }
                        bool found2;
                        SocialPair SocialUsedbyThisPlayer = user.GetThisSocialPair(SocialType.PixBox, out found2);

                        // When the affected player is this user, the whole party of this type is
                        // dropped locally; otherwise only that player is removed and their display
                        // name kept for the notification.
                        if (SocialUsedbyThisPlayer.UID == MyPixUID)
                        {
                            PlayerAccepted = true;
                            user.Partylists.RemoveParty(thisType);

                        }
                        else
                        {

                            bool foundplayer2;
                            ConnectedPlayer p = user.connectedPlayers.GetConnectedPlayerByID(SocialType.PixBox, MyPixUID, out foundplayer2);
                            if (foundplayer2)
                            {
                                response = p.socialdata.PrimaryDisplayName;
                                user.Partylists.RemoveThisUserFromSpecificParty(MyPixUID, thisType, out _);

                            }
                            //so the above will delete a player from a clan if there is someone else left who isn;t the 
                            // leader and potential 

                        }
                    }
                }

                // For this user, Potential before the response means a rejected request, otherwise
                // a kick. For another player the leave notice is shown only to a user above
                // Potential and only if that player was not Potential.
                if (PlayerAccepted)
                {
                    if (ClanJoinRejected)
                    {
                        TRC_Helper.TRC_Main.notificationmanager.AddNewNotifications(new NotificationInfo("Your request to join " + thisClan.GetClanDescriptor().ClanName + " guild has been rejected.", NotificationType.Normal));
                    }
                    else
                    {
                        TRC_Helper.TRC_Main.notificationmanager.AddNewNotifications(new NotificationInfo("You have been kicked from your guild.", NotificationType.Normal));
                    }
                }
                else
                {
                    // this mmeans we can accept other players into the guild.
                    if (foundclan && (thisClan.GetClanDescriptor().playerrole > PartyUserRole.Potential) && !ClanJoinRejected)
                    {
                        TRC_Helper.TRC_Main.notificationmanager.AddNewNotifications(new NotificationInfo(response + " left your guild.", NotificationType.Normal));

                    }
                }
                
                ConsumedMessages_UID.Add(message.MessageUID);
                
            }

            else if (MessageType == GenericPixBoxBaseMessageType.ClanRoleUpdate)
            {
                // Heading items are type number, clan id and the new role as a number from 0 up to
                // Leader; an unknown role string leaves RoleToSet at Potential. Example: "1#x#2"
                // asks for role (PartyUserRole)2 in party type 1.
                string[] headings = message.PayLoadHeading.Split('#');
                PartyType thisType = PartyType.AllParties - 1;

                // find the headings 
                for (int j = 0; j < (int)PartyType.AllParties; j++)
                {
                    PartyType CurrentType = (PartyType)j;
                    if (j.ToString() == headings[0])
                    {
                        thisType = CurrentType;
                        break;
                    }
                }

                string ClanUID = headings[1];

                PartyUserRole RoleToSet = PartyUserRole.Potential;
                for (int j = 0; j <= (int)PartyUserRole.Leader; j++)
                {
                    if (j.ToString() == headings[2])
                    {
                        RoleToSet = (PartyUserRole) j;
                        break;
                    }
                }

                bool foundclan = false;
                PartyList thisClan = user.Partylists.GetThisParty(thisType, out foundclan);
                bool PlayerAccepted = false;
                string response = "";
                bool WasAccepted = false;

                string LeaderCheck = SocialTypes.StripPrepend(message.PayLoad);

                if (foundclan)
                {
                    if ((thisClan.GetClanDescriptor().ClanID == ClanUID))
                    {
                        // Promoting someone to Leader first demotes the current leader to Officer,
                        // both in the user's own role when this user is that leader and in the
                        // descriptor's per-player record if the leader is listed there.
                        if (RoleToSet == PartyUserRole.Leader)
                        {
                            string leaderUID = thisClan.GetLeader();
                            if (leaderUID != null)
                            {
                                bool foundSelf;
                                SocialPair selfPair = user.GetThisSocialPair(SocialType.PixBox, out foundSelf);
                                if (leaderUID == selfPair.UID)
                                {
                                    thisClan.GetClanDescriptor().playerrole = PartyUserRole.Officer;
                                }

                                // sometimes the leader will not be there, so we just check if its here;
                                bool result = thisClan.GetClanDescriptor().UpdateUserRole(leaderUID, PartyUserRole.Officer);
                                
                            }

                        }


                        string MyPixUID = SocialTypes.StripPrepend(message.PayLoad);
                        bool found2;
                        SocialPair SocialUsedbyThisPlayer = user.GetThisSocialPair(SocialType.PixBox, out found2);
                        

                        // WasAccepted here means the message targets this user. PlayerAccepted is
                        // set only for a move from Potential to Member, which selects the accepted
                        // wording; any other change is reported as a role change.
                        if (SocialUsedbyThisPlayer.UID == MyPixUID)
                        {
                            WasAccepted = true;
                            if (thisClan.GetClanDescriptor().playerrole == PartyUserRole.Potential & RoleToSet == PartyUserRole.Member)
                            {
                                PlayerAccepted = true;
                            }
                            // The user's own role is set on the descriptor as well as in its
                            // per-player role record.
                            thisClan.GetClanDescriptor().playerrole = RoleToSet;
                            bool result = thisClan.GetClanDescriptor().UpdateUserRole(MyPixUID, RoleToSet);
                        }
                        else
                        {
                            bool foundplayer2;
                            ConnectedPlayer p = user.connectedPlayers.GetConnectedPlayerByID(SocialType.PixBox, MyPixUID, out foundplayer2);

                            // A player not found among connected players keeps their old role, and
                            // response stays empty.
                            if (foundplayer2)
                            {
                                if (thisClan.GetClanDescriptor().GetPlayerRole(MyPixUID) == PartyUserRole.Potential &
                                RoleToSet == PartyUserRole.Member)
                                {
                                    PlayerAccepted = true;
                                }
                                response = p.socialdata.PrimaryDisplayName;
                                bool result = thisClan.GetClanDescriptor().UpdateUserRole(MyPixUID, RoleToSet);
                            }
                          
                        }
                    }
                }

                if (WasAccepted)
                {
                    if (PlayerAccepted)
                    {
                        TRC_Helper.TRC_Main.notificationmanager.AddNewNotifications(new NotificationInfo("You have been accepted into " + thisClan.GetClanDescriptor().ClanName + "!", NotificationType.Normal));
                    }
                    else
                    {
                        TRC_Helper.TRC_Main.notificationmanager.AddNewNotifications(new NotificationInfo("Your role in the guild has been changed to " + RoleToSet.ToString() + ".", NotificationType.Normal));
                    }
                }
                else
                {
                    // this mmeans we can accept other players into the guild.
                    if (foundclan && (thisClan.GetClanDescriptor().playerrole > PartyUserRole.Potential))
                    {
                        if (PlayerAccepted)
                        {
                            TRC_Helper.TRC_Main.notificationmanager.AddNewNotifications(new NotificationInfo(response + " has joined your guild!", NotificationType.Normal));
                        }
                        else
                        { 
                           TRC_Helper.TRC_Main.notificationmanager.AddNewNotifications(new NotificationInfo(response + "'s role has changed to be a " + RoleToSet.ToString() + ".", NotificationType.Normal));
                        }
                    }
                }
                ConsumedMessages_UID.Add(message.MessageUID);
            }

            else if (MessageType == GenericPixBoxBaseMessageType.PartyInviteFromLeader)
            {
                // Unlike the clan messages, these fields come from the payload rather than the
                // heading: party type, party id and the sender's name, in that order.
                string[] payload = message.PayLoad.Split('#');
                PartyType type = PartyType.AllParties - 1;

                // The sender writes the party type's name.
                for (int j = 0; j < (int)PartyType.AllParties; j++)
                {
                    PartyType CurrentType = (PartyType)j;
                    if (CurrentType.ToString() == payload[0])
                    {
                        type = CurrentType;
                        break;
                    }
                }

                string partyUID = payload[1];
                string fromName = payload[2];
                // AddInvite ignores a second invite for the same type and id, but the notification
                // below is raised either way.
                user.partyInvites.AddInvite(type, partyUID, fromName);

                TRC_Helper.TRC_Main.notificationmanager.AddNewNotifications(new NotificationInfo("Guild invitation received", NotificationType.Normal));

                ConsumedMessages_UID.Add(message.MessageUID);
            }

            else
            {
                // this means we actually have to add it to our messages and do stuff wiith it.
                LocalRecievedPixMessage newmessage = new LocalRecievedPixMessage(message);
                
                
                // Only message types not handled above are kept, and their ids are not added to
                // the consumed list; the duplicate check against retrievedmessages at the top
                // covers them instead.
                retrievedmessages.Add(newmessage);
            }
        }

        /// <summary>
        /// Writes a count and then each stored message through the keyed Writer, all under the key
        /// "p"; LoadPixMessages(Reader) reads them back in the same order.
        /// </summary>
        public void SavePixMessages(Writer writer)
        {          
            writer.WriteInt("p", retrievedmessages.Count);

            for (int i = 0; i < retrievedmessages.Count; i++)
            {
                retrievedmessages[i].SaveLocalRecievedPixMessage(writer);
            }
        }

        public void SavePixMessages(BinaryWriter binarywriter)
        {
            // Binary form is an Int32 count followed by each message, read back by
            // LoadPixMessages(BinaryReader).
            binarywriter.Write(retrievedmessages.Count);

            for (int i = 0; i < retrievedmessages.Count; i++)
            {
                retrievedmessages[i].SaveLocalRecievedPixMessage(binarywriter);
            }
        }

        public void LoadPixMessages(Reader reader)
        {
            int count = 0; 
            reader.ReadInt("p", ref count);

            // Loading replaces the list, so any messages held before are discarded rather than
            // merged.
            retrievedmessages = new List<LocalRecievedPixMessage>();

            for (int i = 0; i < count; i++)
            {
                // Each message reads its own fields from the reader, so the messages must be read
                // in the order they were written.
                LocalRecievedPixMessage newmessage =  new  LocalRecievedPixMessage(reader);
                retrievedmessages.Add(newmessage);
            }
        }

        public void LoadPixMessages(BinaryReader binaryreader)
        {
            int count = 0;

            count = binaryreader.ReadInt32();

            retrievedmessages = new List<LocalRecievedPixMessage>();

            for (int i = 0; i < count; i++)
            {
                LocalRecievedPixMessage newmessage = new LocalRecievedPixMessage(binaryreader);
                retrievedmessages.Add(newmessage);
            }
        }

        public void SaveConsumedMessages_UID(Writer writer)
        {
            writer.WriteInt("p", ConsumedMessages_UID.Count);

            for (int i = 0; i < ConsumedMessages_UID.Count; i++)
            {
                // Each id is a keyed string after the count; LoadConsumedMessages_UID(Reader)
                // expects the same layout.
                writer.WriteString("p", ConsumedMessages_UID[i]);
            }
        }

        public void SaveConsumedMessages_UID(BinaryWriter binarywriter)
        {
            binarywriter.Write(ConsumedMessages_UID.Count);

            for (int i = 0; i < ConsumedMessages_UID.Count; i++)
            {
                // BinaryWriter.Write(string) prefixes the length, which BinaryReader.ReadString in
                // the binary loader expects.
                binarywriter.Write(ConsumedMessages_UID[i]);
            }
        }


        public void LoadConsumedMessages_UID(Reader reader)
        {
            // The consumed list is replaced, not appended to, before the saved ids are read.
            ConsumedMessages_UID = new List<string>();

            int count = 0;
            reader.ReadInt("p", ref count);

            string ThisResult = "";

            for (int i = 0; i < count; i++)
            {          
                reader.ReadString("p", ref ThisResult);
                ConsumedMessages_UID.Add(ThisResult);
            }
        }

        public void LoadConsumedMessages_UID(BinaryReader binaryreader)
        {
            ConsumedMessages_UID = new List<string>();

            int count = 0;
            count = binaryreader.ReadInt32();

            string ThisResult = "";

            for (int i = 0; i < count; i++)
            {
                ThisResult = binaryreader.ReadString();
                ConsumedMessages_UID.Add(ThisResult);
            }
        }
    }
}
