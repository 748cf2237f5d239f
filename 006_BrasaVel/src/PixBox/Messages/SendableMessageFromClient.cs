using System.Collections.Generic;
using System.Linq;
using Spring.Comms;
using BrasaVel.Friends;
using BrasaVel.Server;


namespace BrasaVel.PixBox.Messages
{
    /// <summary>
    /// One outgoing message. A Construct method fills its fields before it is handed on for
    /// delivery. Each method writes only some fields and never clears the rest, so a reused
    /// instance keeps values from its previous call.
    /// </summary>
    public class SendableMessageFromClient
    {
        /// <summary>
        /// Friend, name-change, removal and gift messages set None here. Clan messages set
        /// SocialManagerMain.ThisGameSocial.
        /// </summary>
        public SocialType SocialType;
        /// <summary>
        /// The sender's UID is always read from the user's server account (SocialType.PIX) pair,
        /// even for clan messages.
        /// </summary>
        public string UsersSelvanexUID;
        public string MessageType;
        public string MessageHeading;
        public string MessagePayLoad;
        public string SendToThisUser;
        /// <summary>
        /// Called from a client- could be from the newTRC or PRC - Friends Paradigm
        /// - this makes a friend request message for delivery to another user via the TRC
        /// - Message will either be an out of box message or an in box message
        ///   - Out of box means you will call CM with it, to deliver it to TRC, to all the connected friends
        ///   - In box means you will call GetMessages() - the CM will hand it to you in this case.
        /// </summary>
        /// <param name="RequestWasConstructed"> The request will not be constructed, if the user passed in is a goblin  </param>
        public void ConstructAsFriendRequest(UserData user, ConnectedPlayer connectedplayer, out bool RequestWasConstructed)
        {
            this.SocialType = SocialType.None;
            bool isthere = false;

            // Reset before either lookup so every early exit reports failure. If only the second
            // lookup fails, UsersSelvanexUID has already been written.
            RequestWasConstructed = false;

            SocialPair loggedPlayer = user.socialpaircontainer.GetThisSocialPair(SocialType.PIX, out isthere);
            if (isthere)
            {
                this.UsersSelvanexUID = loggedPlayer.UID;

                // The recipient must also have a SocialType.PIX pair, and it is addressed by that
                // pair's UID.
                SocialPair otherPlayer = connectedplayer.socialdata.GetThisSocialPair(SocialType.PIX, out isthere);
                if(isthere )
                {
                    this.SendToThisUser = otherPlayer.UID;                    
                    RequestWasConstructed = true;
                    this.MessageType = MessageTypeStrings.GetGenericPixBoxBaseMessageTypeToString(GenericPixBoxBaseMessageType.Friend);
                    this.MessageHeading = "FrndRqst";
                    this.MessagePayLoad = user.socialpaircontainer.PrimaryDisplayName;                                        
                }


            }
                        
        }


        public void ConstructAsRemoveFriend(UserData user, string ThisPlauerUID, string RemotePlayerYouAreRemovvingUID, List<PartyType> partytypestoremvefrom)
        {
            this.SocialType = SocialType.None;
            this.MessageType = MessageTypeStrings.GetGenericPixBoxBaseMessageTypeToString(GenericPixBoxBaseMessageType.FrndRemove );
            // The heading gains one "<int value>!" per party type. For example, types with values
            // 1 and 3 give "FrndRmove#1!3!". An empty list leaves "FrndRmove#".
            this.MessageHeading = "FrndRmove#";
            
            //we will send the numbers as part of the string so lob in the receiving end can figure it out
            for (int i = 0; i < partytypestoremvefrom.Count; i++)
            {
                MessageHeading += ((int)partytypestoremvefrom[i]).ToString() + "!";
            }
            
            MessagePayLoad = user.socialpaircontainer.PrimaryDisplayName;
            // This fallback makes sure the receiver always gets a non-empty name. Only this method
            // applies it.
            if (MessagePayLoad == null || MessagePayLoad.Length == 0)
            {
                MessagePayLoad = "ANOTHER PLAYER";
            }

            // Both UIDs are used exactly as passed in. No social pair lookup is done for either.
            this.SendToThisUser = RemotePlayerYouAreRemovvingUID;
            this.UsersSelvanexUID = ThisPlauerUID;

        }


        /// <summary>
        /// the user is this user - the one who is sending a message back that gifts got delivered
        /// </summary>
        public void ConstructAsGiftPackRccieved(LocalRecievedPixMessage othermessage, UserData user, string StuffGot)
        {
            this.SocialType = SocialType.None;
            bool isthere = false;

            SocialPair playerthatfired = user.socialpaircontainer.GetThisSocialPair(SocialType.PIX, out isthere);
            if (isthere)
            {
                this.UsersSelvanexUID = playerthatfired.UID;
                // The reply goes back to whoever sent the gift message.
                this.SendToThisUser = othermessage.SenderUID;
                this.MessageHeading = "GP_OK";
                // Display name and UID are joined with no separator, then ", " and the items. For
                // example, name "X", UID "7" and items "3 gems" give "GIFT DELIVERY Made To X7, 3
                // gems".
                this.MessagePayLoad = "GIFT DELIVERY Made To " + user.socialpaircontainer.PrimaryDisplayName + playerthatfired.UID + ", " + StuffGot;


            }


        }


        /// <summary>
        /// called in the even tthat giftpac delivery got an error of some kind, and returns an error message to the other user
        /// </summary>
        public void ConstructAsGiftPackError(LocalRecievedPixMessage othermessage, UserData user)
        {
            this.SocialType = SocialType.None;
            bool isthere = false;

            SocialPair playerthatfired = user.socialpaircontainer.GetThisSocialPair(SocialType.PIX, out isthere);
            if (isthere)
            {
                this.UsersSelvanexUID = playerthatfired.UID;
                this.SendToThisUser = othermessage.SenderUID;
                this.MessageHeading = "GP_Error";
                // Addressed the same way as the delivery confirmation. The payload ends with the
                // fixed ", CSERROR" instead of an item list.
                this.MessagePayLoad = "GIFT DELIVERY FAILED TO " + user.socialpaircontainer.PrimaryDisplayName + playerthatfired.UID + ", CSERROR";


            }


        }



        /// <summary>
        /// DEBUG: You can use this to send a message to yourself to test the notifications system
        /// </summary>
        public void DEBUGConstructNameChangeToSelf(UserData user)
        {
            this.SocialType = SocialType.None;
            bool isthere = false;

            SocialPair loggedPlayer = user.socialpaircontainer.GetThisSocialPair(SocialType.PIX, out isthere);
            if (isthere)
            {
                this.UsersSelvanexUID = loggedPlayer.UID;
                // Sender and recipient are the same UID, so the message comes back to this client.
                this.SendToThisUser = loggedPlayer.UID;
                this.MessageType = MessageTypeStrings.GetGenericPixBoxBaseMessageTypeToString(GenericPixBoxBaseMessageType.NameChange);
                this.MessageHeading = "NmChnge";
                this.MessagePayLoad = user.socialpaircontainer.PrimaryDisplayName;


            }
                        
        }




        /// <summary>
        /// A message to a friend telling them you changed your name
        /// </summary>
        /// <param name="RequestWasConstructed"> The request will not be constructed, if the user passed in is a goblin  </param>
        public void ConstructNameChange(UserData user, ConnectedPlayer connectedplayer, out bool RequestWasConstructed)
        {
            this.SocialType = SocialType.None;
            bool isthere = false;

            RequestWasConstructed = false;

            SocialPair loggedPlayer = user.socialpaircontainer.GetThisSocialPair(SocialType.PIX, out isthere);
            if (isthere)
            {
                this.UsersSelvanexUID = loggedPlayer.UID;

                // Same two-lookup rule as the friend request: if either lookup fails,
                // RequestWasConstructed stays false.
                SocialPair otherPlayer = connectedplayer.socialdata.GetThisSocialPair(SocialType.PIX, out isthere);
                if (isthere)
                {
                    this.SendToThisUser = otherPlayer.UID;
                    RequestWasConstructed = true;
                    this.MessageType = MessageTypeStrings.GetGenericPixBoxBaseMessageTypeToString(GenericPixBoxBaseMessageType.NameChange);
                    this.MessageHeading = "NmChnge";
                    this.MessagePayLoad = user.socialpaircontainer.PrimaryDisplayName;


                }


            }


        }





        public void ConstructClanRequest(UserData user, string ClanID , out bool ConstructSuccessful)
        {
            this.SocialType = SocialManagerMain.ThisGameSocial;

            ConstructSuccessful = false;

            bool isthere = false;

            

            SocialPair loggedPlayer = user.socialpaircontainer.GetThisSocialPair(SocialType.PIX, out isthere);
            if (isthere)
            {
                // SendToThisUser is left as it was; no recipient is written here.
                this.UsersSelvanexUID = loggedPlayer.UID;

                this.MessageType = MessageTypeStrings.GetGenericPixBoxBaseMessageTypeToString(GenericPixBoxBaseMessageType.ClanRequest );
                this.MessageHeading = "ClRqst";
                this.MessagePayLoad = user.socialpaircontainer.PrimaryDisplayName ;
                ConstructSuccessful = true;
                }




        }



        /// <summary>
        /// You are inviting someone to ytour clan.
        /// - This inviote comes from the client, goes to the server, and is pushed to the other client
        /// - Note, there is another entire series of commands that the clients can send to the server to mess with clans
        ///   - Join clan etc.  This one is differnet in that it is the process whereby clan leader invites people to his clan.
        /// </summary>
        public void ConstructAsInviteFriendToClan( UserData user, PartyType partyType , string clanId, string clanName ,  string selvanexId ,  out bool constructed)
        {
            this.SocialType = SocialManagerMain.ThisGameSocial;


            constructed = false;

            bool isthere = false;


            SocialPair loggedPlayer = user.socialpaircontainer.GetThisSocialPair(SocialType.PIX, out isthere);
            if (isthere)
            {
                this.UsersSelvanexUID =  loggedPlayer.UID;
                // The recipient UID is taken from the caller as is. Only the sender needs a social
                // pair.
                this.SendToThisUser = selvanexId;


                this.MessageType = MessageTypeStrings.GetGenericPixBoxBaseMessageTypeToString(GenericPixBoxBaseMessageType.ClanInvite);
                this.MessageHeading = "ClnInvt";
                // Fields are '#'-separated in this order: party type name, clan ID, clan name. A
                // '#' inside the ID or name adds a field for the receiver.
                this.MessagePayLoad = partyType.ToString () + "#" + clanId + "#" + clanName;
                constructed = true;
            }



        }



        public void ConstructClanLeave()
        {

        }

        public void ConstructKickPlayerFromClan()
        {

        }



    }
}
