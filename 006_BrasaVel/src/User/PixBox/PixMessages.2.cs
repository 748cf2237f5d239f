/*
 * Tracks the player's message inbox: messages still waiting in retrievedmessages, and the UIDs of
 * messages already handled in ConsumedMessages_UID. GotMessageFromServer drops any message whose
 * UID is in either list, then maps its type string to GenericPixBoxBaseMessageType. Friend,
 * name-change, party, role, invitation and notification messages act on the UserData at once and
 * are recorded as consumed; any other type is kept for later. Both lists have paired save and load
 * methods for the keyed Writer/Reader and for BinaryWriter/BinaryReader, each writing a count
 * before the items. SendableMessage wraps an outgoing PixPackage and persists it the same way,
 * storing the recipient only from version 12.
 */
using Newtonsoft.Json;
using GalvoVio;
using SEngine.Utils;
using Spring.Comms;
using Spring.Data.PBase;
using Spring.DataBinder;
using Spring.DataBinding.Data;
using BrasaVel.DataPusher;
using BrasaVel.Friends;
using BrasaVel.LocalNotifications;
using BrasaVel.PixBox.Messages;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TRC_Helper;
using TRC_Helper.Notifications;

namespace BrasaVel.User.PixBox
{
    public class PixMessages
    {
        /// <summary>
        /// Messages kept for later handling. Only types that the switch in GotMessageFromServer
        /// does not handle end up here.
        /// </summary>
        public List<LocalRecievedPixMessage> retrievedmessages;
        /// <summary>
        /// UIDs of handled messages, used to ignore redelivered copies.
        /// </summary>
        public List<String> ConsumedMessages_UID;

        public PixMessages()
        {
            retrievedmessages = new List<LocalRecievedPixMessage>();
            ConsumedMessages_UID = new List<string>();
        }

        /// <summary>
        /// Removes every copy of the UID from the consumed list, walking backwards so RemoveAt
        /// doesn't shift items not yet visited. The save flag is raised only when something was
        /// removed and is never lowered here.
        /// </summary>
        internal void ConsumeRecievedMessageUID(string UIDToDelete, ref bool ThisPlayerWantsToSave)
        {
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
        /// Adds the UID to the consumed list unless it is already there. The save flag is raised
        /// only on an actual add, so repeated calls with the same UID change nothing.
        /// </summary>
        public void SetMessageToConsume(string UIDToDelete, ref bool ThisPlayerWantsToSave)
        {
            bool alreadyexists = false;
            for (int i = 0; i < ConsumedMessages_UID.Count; i++)
            {
                if (ConsumedMessages_UID[i] == UIDToDelete)
                {
                    alreadyexists = true;
                }
            }

            if (alreadyexists == false)
            {

                ThisPlayerWantsToSave = true;
                ConsumedMessages_UID.Add(UIDToDelete);
            }
        }

        /// <summary>
        /// Checking the consumed list first means a message handled in an earlier session is
        /// ignored even after a reload. The second check stops a pending message from being stored
        /// twice.
        /// </summary>
        public void GotMessageFromServer(LocalRecievedPixMessage message, UserData user)
        {
            for (int i = 0; i < ConsumedMessages_UID.Count; i++)
            {
                if (ConsumedMessages_UID[i] == message.MessageUID)
                {
                    //This message has already been consumed, no need to do anything here
                    return;
                }
            }

            for (int i = 0; i < retrievedmessages.Count; i++)
            {
                if (retrievedmessages[i].MessageUID == message.MessageUID)
                {
                    //This message has already been added, needs to be consumed,  no need to do anything here
                    return;
                }
            }

            GenericPixBoxBaseMessageType conv = MessageTypeStrings.GetStringToGenericPixBoxBaseMessageType(message.PixMessageType);


            switch (conv)
            {
                case GenericPixBoxBaseMessageType.ADDASFRIENDMESSAGE:
                {
                    // Builds a single Selvanex social pair from the sender's UID and the payload;
                    // the notification below shows that payload as the sender's name.
                    var playerdata = new List<SocialPair>();

                        playerdata.Add(new SocialPair(SocialType.Selvanex, message.SenderUID, message.PayLoad));

                        user.AddFriend(playerdata, PartyType.FRIENDS);

                    ConsumedMessages_UID.Add(message.MessageUID);
                    TRC_Main.notificationmanager.AddNewNotifications(new NotificationInfo(message.PayLoad + " Added you as a friend", NotificationType.INFORMATION));

                        return;
                }

                    //This should be triggered by Me anytime I sendto OTHER guy, remove as friend
                case GenericPixBoxBaseMessageType.REMOVEASFRIENDMESSAGE:
                {
                        // Unlike adding, the party types to remove from are read from
                        // PayLoadHeading rather than fixed to FRIENDS.
                        user.Partylists.GetPartiesContainingThisUser(message.SenderUID,out List<PartyType> partiesToCheckAgainst);

                        var opt = new List<PartyType>();

                        // Everything before the first '#' is ignored. After it, characters
                        // accumulate until a '!' and each run is parsed as an integer and cast to
                        // PartyType. Example: the heading "x#0!2!" yields types 0 and 2. Text
                        // after the last '!' is never parsed.
                        bool haspartyfrominputstring = false;
                        string partytypeasstring = "";
                        for (int i = 0; i < message.PayLoadHeading.Length; i++)
                        {
                            if (message.PayLoadHeading[i] == '#')
                            {
                                haspartyfrominputstring = true;
                            }
                            else
                            {
                                if (haspartyfrominputstring)
                                {
                                    if (message.PayLoadHeading[i] == '!')
                                    {
                                        try
                                        {
                                            // A run that isn't a valid integer is skipped, and the
                                            // rest of the heading is still parsed.
                                            opt.Add((PartyType)Convert.ToInt32(partytypeasstring));
                                        }
                                        catch { }
                                        partytypeasstring = "";
                                    }
                                    else
                                    {
                                        partytypeasstring += message.PayLoadHeading[i];
                                    }
                                }
                            }
                        }

                        // Removes the sender from each listed party type. An empty list removes
                        // nothing, but the message is still marked consumed.
                        for (int i = 0; i < opt.Count; i++)
                        {
                            user.RemoveFriendByUID(message.SenderUID, opt[i], out bool masterfriendconnectionsthissessionchanged);
                        }

                        ConsumedMessages_UID.Add(message.MessageUID);
                   

                    return;
                }
                // Nothing is done besides marking it consumed, so it never reaches
                // retrievedmessages.
                case GenericPixBoxBaseMessageType.NOTIFICATIONMESSAGE:
                {
                    ConsumedMessages_UID.Add(message.MessageUID);

                    return;
                }
                case GenericPixBoxBaseMessageType.CHANGENAMEMESSAGE:
                {
                        // Updates the stored display name of the connected player with the
                        // sender's UID and returns the previous name. The notification uses that
                        // name and is shown only when something changed.
                        user.connectedPlayers.UpdateFriendDisplayName(message.PayLoad,message.SenderUID,out string existing_name, out bool somethingWasUpdated, ref user.ThisUserWantsToSave);

                        if (somethingWasUpdated)
                        {
                            TRC_Main.notificationmanager.AddNewNotifications(new NotificationInfo(existing_name + " CHANGED THEIR NAME TO " + message.PayLoad, NotificationType.INFORMATION));
                        }

                    ConsumedMessages_UID.Add(message.MessageUID);
                    return;
                }
                    //Thsi add to our party, should come from ourselves on another device
                case GenericPixBoxBaseMessageType.ADDTOPARTY:
                {
                        // PayLoadHeading is split on '#': segment 0 is a party type name and
                        // segment 1 the clan's UID, so the heading needs at least one '#'.
                        string[] stringbreakup = message.PayLoadHeading.Split('#');

                        // Default used when segment 0 matches none of the names of PartyType
                        // values 0 to 2.
                        PartyType partyHead = (PartyType)4;

                        // Matching is by enum name, so the text must equal the name exactly,
                        // including case.
                        for (int i = 0; i < 3; i++)
                        {
                            PartyType convtype = (PartyType)i;

                            if (convtype.ToString() == stringbreakup[0])
                            {
                                partyHead = convtype;
                                break;
                            }
                        }

                        string UIDofclan = stringbreakup[1];

                        var thisparty = user.Partylists.GetThisParty(partyHead,out bool foundValue);
                        bool isValidParty = false;

                        // If the party is found and its ClanID matches, the stripped payload UID
                        // is registered as a connected player and added to the party. A found
                        // party with a different ClanID ends here, consumed but with no notice. If
                        // the party isn't found at all, the code goes on to the join notice
                        // without adding anyone.
                        if (foundValue)
                        {
                            if (thisparty.GetClanDescriptor().ClanID == UIDofclan)
                            {
                                isValidParty = true;
                                SocialPairListHolder playerfromparty = new SocialPairListHolder();
                                string strippedUIDofAdd = SocialTypes.StripPrepend(message.PayLoad);
                                playerfromparty.AddSocialType(SocialType.Selvanex, "", strippedUIDofAdd, "", true, user.Partylists);

                                user.connectedPlayers.AddNewPlayerConnection(playerfromparty.GetAllAvaialbleSocialPairs(), ref user.ThisUserWantsToSave, user);

                                user.Partylists.AddUserToParty(strippedUIDofAdd, user.connectedPlayers, partyHead);
                            }

                            if (!isValidParty)
                            {
                                ConsumedMessages_UID.Add(message.MessageUID);
                                return;
                            }
                        }

                        TRC_Main.notificationmanager.AddNewNotifications(new NotificationInfo("A new member joined your clan", NotificationType.INFORMATION));
                        ConsumedMessages_UID.Add(message.MessageUID);

                        return;
                }
                case GenericPixBoxBaseMessageType.REMOVEFROMPARTY:
                {
                        // Same heading layout as ADDTOPARTY: a party type name, then the clan UID.
                        string[] stringbreakup = message.PayLoadHeading.Split('#');

                        PartyType partyHead = (PartyType)4;

                        for (int i = 0; i < 3; i++)
                        {
                            PartyType convtype = (PartyType)i;

                            if (convtype.ToString() == stringbreakup[0])
                            {
                                partyHead = convtype;
                                break;
                            }
                        }

                        string UIDofclan = stringbreakup[1];

                        var thisparty = user.Partylists.GetThisParty(partyHead,out bool foundvalue);

                        bool isValidParty = false;

                        string playerName = string.Empty;

                        if (foundvalue)
                        {
                            if (thisparty.GetClanDescriptor().ClanID == UIDofclan)
                            {
                                string strippedUIDofRemove = SocialTypes.StripPrepend(message.PayLoad);

                                var thisplayerinthisparty = user.GetThisSocialPair( SocialType.Selvanex, out bool sociallyConnected);

                                // If the removed UID is the local player's own Selvanex UID, the
                                // whole party is dropped locally and the kicked notice is shown.
                                // Otherwise only that member leaves the party.
                                if (thisplayerinthisparty.UID == strippedUIDofRemove)
                                {
                                    isValidParty = true;
                                    user.Partylists.RemoveParty(partyHead);
                                }
                                else
                                {
                                    var playerInParty = user.connectedPlayers.GetConnectedPlayerByID(SocialType.Selvanex, strippedUIDofRemove, out bool foundconnectedplayer);

                                    // The member's display name for the notice is taken from the
                                    // connected player record.
                                    playerName = playerInParty.socialdata.PrimaryDisplayName;

                                    user.Partylists.RemoveThisUserFromSpecificParty(strippedUIDofRemove, partyHead, out bool foundpartytoremoveplayer);
                                }
                            }
                            else
                            {
                                // A found party whose ClanID differs from the heading raises an
                                // exception instead of consuming the message.
                                throw new Exception("Clan UID mismatch! HUGE FUCK UP");
                            }
                        }

                        // If the party wasn't found, playerName stays empty and the notice reads
                        // only " left your clan".
                        if (isValidParty)
                        {
                            TRC_Main.notificationmanager.AddNewNotifications(new NotificationInfo("You have been kicked from your clan", NotificationType.INFORMATION));
                        }
                        else
                        {
                            TRC_Main.notificationmanager.AddNewNotifications(new NotificationInfo(playerName +" left your clan", NotificationType.INFORMATION));
                        }
                        ConsumedMessages_UID.Add(message.MessageUID);

                        return;
                }
                case GenericPixBoxBaseMessageType.CHANGEROLE:
                {
                            // Heading segments here are a party type name, the clan UID and a role
                            // name, so at least two '#' are needed.
                            string[] stringbreakup = message.PayLoadHeading.Split('#');

                            PartyType partyHead = (PartyType)4;

                            for (int i = 0; i < 3; i++)
                            {
                                PartyType convtype = (PartyType)i;

                                if (convtype.ToString() == stringbreakup[0])
                                {
                                    partyHead = convtype;
                                    break;
                                }
                            }

                            string UIDofclan = stringbreakup[1];

                            var thisparty = user.Partylists.GetThisParty(partyHead,out bool foundValue);

                            // Falls back to role value 3 when segment 2 matches none of the names
                            // of PartyUserRole values 0 and 1.
                            PartyUserRole playerRole = (PartyUserRole)3;

                            for (int i = 0; i < 2; i++)
                            {
                                PartyUserRole convtype = (PartyUserRole)i;

                                if (convtype.ToString() == stringbreakup[2])
                                {
                                    playerRole = convtype;
                                    break;
                                }
                            }

                        string playerName = string.Empty;
                        bool isPlayerRoleChange = false;

                        // Roles are updated only for a found party with the matching ClanID.
                        // Otherwise the notice is still shown with an empty name and the message
                        // is consumed.
                        if (foundValue&& thisparty.GetClanDescriptor().ClanID == UIDofclan)
                            { 
                                string strippedUID = SocialTypes.StripPrepend(message.PayLoad);

                                //If this is for me, I need to update my partylist info as well
                                var thisplayerinthisparty = user.GetThisSocialPair( SocialType.Selvanex, out bool sociallyConnected);

                                // For the local player, both the descriptor's own playerrole and
                                // its per-member role entry are set. UpdateUserRole returning
                                // false throws.
                                if(thisplayerinthisparty.UID == strippedUID)
                                {
                                    isPlayerRoleChange = true;
                                    thisparty.GetClanDescriptor().playerrole = playerRole;

                                    bool updatedLocalUserRole = thisparty.GetClanDescriptor().UpdateUserRole(strippedUID, playerRole);
                                    if (!updatedLocalUserRole)
                                    {
                                        throw new Exception();
                                    }
                                }
                                else
                                {
                                    // Another member must already be a connected player; otherwise
                                    // an exception is thrown before any role changes.
                                    var thisplayerinclan = user.connectedPlayers.GetConnectedPlayerByID(SocialType.Selvanex,strippedUID, out bool foundconnectedplayer);

                                    if (!foundconnectedplayer)
                                    {
                                        throw new Exception("This guy should exist before you can even remove him!");
                                    }

                                    playerName = thisplayerinclan.socialdata.PrimaryDisplayName;

                                    bool updatedLocalUserRole = thisparty.GetClanDescriptor().UpdateUserRole(strippedUID, playerRole);

                                    if (!updatedLocalUserRole)
                                    {
                                        throw new Exception();
                                    }

                                }
                            }

                        if(isPlayerRoleChange)
                        {
                            TRC_Main.notificationmanager.AddNewNotifications(new NotificationInfo("You new role in clan is " + playerRole.ToString(), NotificationType.INFORMATION));
                        }
                        else
                        {
                            TRC_Main.notificationmanager.AddNewNotifications(new NotificationInfo(playerName + " role changed to " + playerRole.ToString(), NotificationType.INFORMATION));
                        }
                            ConsumedMessages_UID.Add(message.MessageUID);

                            return;
                }
                case GenericPixBoxBaseMessageType.CLANINVITATION:
                {
                            // Here the payload, not the heading, carries three '#'-separated
                            // parts: a party type name, the party UID and the party name.
                            string[] stringbreakup = message.PayLoad.Split('#');

                            PartyType partyHead = (PartyType)4;

                            for (int i = 0; i < 3; i++)
                            {
                                PartyType convtype = (PartyType)i;

                                if (convtype.ToString() == stringbreakup[0])
                                {
                                    partyHead = convtype;
                                    break;
                                }
                            }

                            string UID = stringbreakup[1];
                            string Name = stringbreakup[2];

                            // AddInvite ignores an invite whose type and UID are already held, but
                            // the notification below is shown either way.
                            user.partyInvites.AddInvite(partyHead, UID, Name);
                            TRC_Main.notificationmanager.AddNewNotifications(new NotificationInfo("Clan invitaion received", NotificationType.INFORMATION));
                            ConsumedMessages_UID.Add(message.MessageUID);

                            return;
                }
            }



            // Reached only by types without a case above, since every case returns early. A copy
            // is stored for later and is not marked consumed.
            retrievedmessages.Add(new LocalRecievedPixMessage(message));
        }


        //This will only iterate over our messages recieved and is supposed to be saved and loaded with local data
        public void SavePixMessages(Writer writer)
        {
            // Writes the count before the messages so LoadPixMessages knows how many to read back.
            // Both formats use this layout.
            writer.WriteInt("p", retrievedmessages.Count);
            for (int i = 0; i < retrievedmessages.Count; i++)
            {
                retrievedmessages[i].SaveLocalRecievedPixMessage(writer);
            }
        }
        public void SavePixMessages(BinaryWriter binarywriter)
        {
            binarywriter.Write(retrievedmessages.Count);
            for (int i = 0; i < retrievedmessages.Count; i++)
            {
                retrievedmessages[i].SaveLocalRecievedPixMessage(binarywriter);
            }
        }
        /// <summary>
        /// Replaces the list rather than adding to it, and must read the same format and order as
        /// the matching save.
        /// </summary>
        public void LoadPixMessages(Reader reader)
        {
            int count = 0;
            reader.ReadInt("p", ref count);
            retrievedmessages = new List<LocalRecievedPixMessage>();
            for (int i = 0; i < count; i++)
            {
                LocalRecievedPixMessage temp = new LocalRecievedPixMessage(reader);
                retrievedmessages.Add(temp);
            }
        }
        public void LoadPixMessages(BinaryReader binaryreader)
        {
            int count = 0;
            count = binaryreader.ReadInt32();
            retrievedmessages = new List<LocalRecievedPixMessage>();
            for (int i = 0; i < count; i++)
            {
                LocalRecievedPixMessage temp = new LocalRecievedPixMessage(binaryreader);
                retrievedmessages.Add(temp);
            }
        }




        /// <summary>
        /// Stores the count, then each UID, all under key "p". LoadConsumedMessages_UID reads them
        /// back in the same order and replaces the current list.
        /// </summary>
        public void SaveConsumedMessages_UID(Writer writer)
        {
            writer.WriteInt("p", ConsumedMessages_UID.Count);
            for (int i = 0; i < ConsumedMessages_UID.Count; i++)
            {
                writer.WriteString("p", ConsumedMessages_UID[i]);
            }
        }
        public void SaveConsumedMessages_UID(BinaryWriter binarywriter)
        {
            binarywriter.Write(ConsumedMessages_UID.Count);
            for (int i = 0; i < ConsumedMessages_UID.Count; i++)
            {
                binarywriter.Write(ConsumedMessages_UID[i]);
            }
        }
        public void LoadConsumedMessages_UID(Reader reader)
        {
            ConsumedMessages_UID = new List<string>();
            int count = 0;
            reader.ReadInt("p", ref count);
            string temp = "";
            for (int i = 0; i < count; i++)
            {
                reader.ReadString("p", ref temp);
                ConsumedMessages_UID.Add(temp);
            }
        }
        public void LoadConsumedMessages_UID(BinaryReader binaryreader)
        {
            ConsumedMessages_UID = new List<string>();
            int count = 0;
            count = binaryreader.ReadInt32();
            string temp = "";
            for (int i = 0; i < count; i++)
            {
                temp = binaryreader.ReadString();
                ConsumedMessages_UID.Add(temp);
            }
        }
    }

    public class SendableMessage
    {
        public PixPackage pxmessageToSend;
        public string SendToThisUser;

        /// <summary>
        /// Copies the client message fields into a new PixPackage and gives it a fresh GUID as
        /// PPID, so each SendableMessage built this way carries its own package id.
        /// </summary>
        public SendableMessage(SendableMessageFromClient sendablemessageDeepCopy)
        {
            pxmessageToSend = new PixPackage();
            pxmessageToSend.SID = sendablemessageDeepCopy.UsersSelvanexUID;
            pxmessageToSend.PPID = UID.GetGUID();
            pxmessageToSend.PT = sendablemessageDeepCopy.MessageType;
            pxmessageToSend.PLOH = sendablemessageDeepCopy.MessageHeading;
            pxmessageToSend.PLO = sendablemessageDeepCopy.MessagePayLoad;
            SendToThisUser = sendablemessageDeepCopy.SendToThisUser;
        }

        public SendableMessage(Reader reader, int VersionForLoad)
        {
            LoadSendableMessage(reader, VersionForLoad);
        }

        public SendableMessage(BinaryReader binaryreader, int VersionForLoad)
        {
            LoadSendableMessage(binaryreader, VersionForLoad);
        }

        /// <summary>
        /// Writes five package strings in fixed order, then the recipient only while
        /// SocialManagerMain.VersionNumber is at least 12. The loader must be given that same
        /// version so it reads the matching number of fields.
        /// </summary>
        public void SaveSendableMessage(Writer writer)
        {
            writer.WriteString("p", pxmessageToSend.SID);
            writer.WriteString("p", pxmessageToSend.PPID);
            writer.WriteString("p", pxmessageToSend.PT);
            writer.WriteString("p", pxmessageToSend.PLOH);
            writer.WriteString("p", pxmessageToSend.PLO);
            if (SocialManagerMain.VersionNumber >= 12)
            {
                writer.WriteString("p", SendToThisUser);
            }
        }

        /// <summary>
        /// BinaryWriter.Write(string) throws on null, so every package field, and from version 12
        /// the recipient, must be set before saving.
        /// </summary>
        public void SaveSendableMessage(BinaryWriter binarywriter)
        {
            binarywriter.Write(pxmessageToSend.SID);
            binarywriter.Write(pxmessageToSend.PPID);
            binarywriter.Write(pxmessageToSend.PT);
            binarywriter.Write(pxmessageToSend.PLOH);
            binarywriter.Write(pxmessageToSend.PLO);
            if (SocialManagerMain.VersionNumber >= 12)
            {
                binarywriter.Write(SendToThisUser);
            }
        }

        /// <summary>
        /// Reads the fields in the order SaveSendableMessage writes them. For versions below 12,
        /// SendToThisUser is left unset.
        /// </summary>
        private void LoadSendableMessage(Reader reader, int VersionForLoad)
        {
            pxmessageToSend = new PixPackage();
            string temp = "";
            reader.ReadString("p", ref temp);
            pxmessageToSend.SID = temp;
            reader.ReadString("p", ref temp);
            pxmessageToSend.PPID = temp;
            reader.ReadString("p", ref temp);
            pxmessageToSend.PT = temp;
            reader.ReadString("p", ref temp);
            pxmessageToSend.PLOH = temp;
            reader.ReadString("p", ref temp);
            pxmessageToSend.PLO = temp;
            if (VersionForLoad >= 12)
            {
                reader.ReadString("p", ref SendToThisUser);
            }
        }

        private void LoadSendableMessage(BinaryReader binaryreader, int VersionForLoad)
        {
            pxmessageToSend = new PixPackage();
            string temp = "";
            temp = binaryreader.ReadString();
            pxmessageToSend.SID = temp;
            temp = binaryreader.ReadString();
            pxmessageToSend.PPID = temp;
            temp = binaryreader.ReadString();
            pxmessageToSend.PT = temp;
            temp = binaryreader.ReadString();
            pxmessageToSend.PLOH = temp;
            temp = binaryreader.ReadString();
            pxmessageToSend.PLO = temp;
            if (VersionForLoad >= 12)
            {
                temp = binaryreader.ReadString();
                SendToThisUser = temp;
            }
        }
    }
}
