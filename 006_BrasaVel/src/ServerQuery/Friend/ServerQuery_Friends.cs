/*
 * Turns server answers about friends into changes to a UserData, in two queued stages.
 * DoRequestForFriendSelvanexID starts a lookup of a friend's Pix id from another social account,
 * ServerResponded queues the answer, and UpdateFriendPendingPixonas later drains that queue: it
 * adds friends, raises notifications and can queue a friend request message. Friend-code results
 * come in through FriendsReturnedFromServer_WithFriendCode into socialsForFriendCodes, and
 * UpdateGettingFriendFromCode applies them. All of this state is static and shared, and each
 * update method returns true when it handled something.
 */
using System.Collections.Generic;
using Spring.Comms;
using Spring.Comms.Response;
using Spring.DataBinding.Data;
using Spring.DataBinding;
using BrasaVel.Server;
using BrasaVel.Friends;
using BrasaVel.PixBox;
using BrasaVel.PixBox.Messages;
using TRC_Helper;
using TRC_Helper.Notifications;
using BrasaVel.User;

namespace BrasaVel.ServerQuery.Friend
{
    class AddNewFriendRequest
    {
        public SocialPair socialpair;

        public bool IsForFriendRequest;

        public AddNewFriendRequest(SocialPair _socialpair, bool _IsForFriendRequest)
        {
            socialpair = _socialpair;
            IsForFriendRequest = _IsForFriendRequest;
        }
    }

    class FriendPendingPixonas
    {

        internal static List<AddNewFriendRequest> socialsWaitingForServer = new List<AddNewFriendRequest>();
        /// <summary>
        /// ServerResponded fills this with copies, and UpdateFriendPendingPixonas empties it by
        /// putting a new list in its place after a pass.
        /// </summary>
        internal static List<GetPixIDFromSubaccountResponse> SocialReturnedFromServer = new List<GetPixIDFromSubaccountResponse>();

        /// <summary>
        /// Holds one value for all pending lookups. Each new request overwrites it, so a not-found
        /// notice names the account requested most recently.
        /// </summary>
        static string DisplayNameRequested;

        /// <summary>
        /// Shared the same way: the value from the last request decides, for every answer processed
        /// afterwards, whether a friend request message is queued.
        /// </summary>
        static bool IsAddingFriendToFriendsList;
        /// <summary>
        /// Records the flag and the pair's display name for UpdateFriendPendingPixonas, then starts
        /// the server lookup for the pair's social type and UID.
        /// </summary>
        internal static void DoRequestForFriendSelvanexID(SocialPair socialpair, bool _IsAddingFriendToFriendsList)
        {
            IsAddingFriendToFriendsList = _IsAddingFriendToFriendsList;
            SocialSereverQueries.GetFriendsSelvanexUIDFromSecondaryAccount(socialpair.GetThisSocialtype(), socialpair.UID);
            DisplayNameRequested = socialpair.GetDisplayName();
        }

        /// <summary>
        /// Applies every queued answer to userdata and returns true, or returns false when none are
        /// waiting. Each answer removes its pending connection from userdata, whether the lookup
        /// failed or not.
        /// </summary>
        public static bool UpdateFriendPendingPixonas(UserData userdata)
        {
            if (SocialReturnedFromServer.Count > 0)
            {
                for (int C = SocialReturnedFromServer.Count - 1; C > -1; C--)
                {
                    if (SocialReturnedFromServer[C].error != ServerRequestErrorType.NoError_EverythingIsGreat)
                    {
                        PendingConnection pc = userdata.connectionswaitingtoBeAdded.GetThisUserAndRemoveThemFromPendingList(SocialReturnedFromServer[C]);
                        // Not-found and no-internet errors each raise a notification.
                        // PixID_Ghosted and any other error remove the pending connection without
                        // one.
                        if (SocialReturnedFromServer[C].error == ServerRequestErrorType.PixID_NotFound)
                        {
                            TRC_Helper.Notifications.NotificationInfo info = new TRC_Helper.Notifications.NotificationInfo(DisplayNameRequested, TRC_Helper.Notifications.NotificationType.UserNotExists);
                            TRC_Main.notificationmanager.AddNewNotifications(info);
                        }
                        else if (SocialReturnedFromServer[C].error == ServerRequestErrorType.NoInternet)
                        {
                            TRC_Helper.Notifications.NotificationInfo info = new TRC_Helper.Notifications.NotificationInfo("No internet connection", TRC_Helper.Notifications.NotificationType.NotificationIcon);
                            TRC_Main.notificationmanager.AddNewNotifications(info);
                        }
                        else if (SocialReturnedFromServer[C].error == ServerRequestErrorType.PixID_Ghosted)
                        {
                        }
                    }
                    else
                    {

                        PendingConnection thiscon = userdata.connectionswaitingtoBeAdded.GetThisUserAndRemoveThemFromPendingList(SocialReturnedFromServer[C]);
                        // Null here means no pending connection matched this answer, so it is
                        // skipped.
                        if (thiscon != null)
                        {

                            bool Found;
                            SocialPair socialpairpixid = userdata.GetThisSocialPair(SocialType.Pix, out Found);


                            // The friend is added only when the returned Pix id differs from the
                            // user's own, so a lookup that resolves to the user adds nothing.
                            if (socialpairpixid.UID != SocialReturnedFromServer[C].PixUID)
                            {

                                List<SocialPair> thishouldbeconnectedPlayer = new List<SocialPair>();
                                thishouldbeconnectedPlayer.Add(thiscon.LocalSocialPair);

                                string thualft = thiscon.LocalSocialPair.GetDisplayName();

                                if (TRC_Helper.TRC_Main.notificationmanager != null)
                                {
                                    TRC_Helper.TRC_Main.notificationmanager.AddNewNotifications(new NotificationInfo(thualft + " added successfully", NotificationType.NotificationIcon));
                                }



                                string lsd = thiscon.LocalSocialPair.GetDisplayName();

                                // The friend is stored as two pairs, the local account and its
                                // resolved Pix id, both under the local display name.
                                thishouldbeconnectedPlayer.Add(new SocialPair(SocialType.Pix, SocialReturnedFromServer[C].PixUID, lsd, ""));

                                userdata.AddFriend(thishouldbeconnectedPlayer, thiscon.partiestoaddthisplayerto);

                                if (IsAddingFriendToFriendsList)
                                {
                                    SendableMessageFromClient theRequestMessage = new SendableMessageFromClient();
                                    bool SUCCESS;
                                    bool FoundConnectedPlayer;
                                    // The message needs the connected player for this Pix id. If
                                    // no player is found, nothing more is done; otherwise the name
                                    // fetch runs even when the message could not be built.
                                    ConnectedPlayer cposada = userdata.connectedPlayers.GetConnectedPlayerByID(SocialType.Pix, SocialReturnedFromServer[C].PixUID, out FoundConnectedPlayer);

                                    if (FoundConnectedPlayer)
                                    {
                                        theRequestMessage.ConstructAsFriendRequest(userdata, cposada, out SUCCESS);

                                        if (SUCCESS)
                                        {
                                            userdata.pendingsandablemessages.AddSendableMessage(theRequestMessage);

                                        }

                                        userdata.GetFriendDisplayNameFromServer(cposada);
                                    }
                                }

                            }
                        }

                    }

                }
                // A new list replaces the drained one.
                SocialReturnedFromServer = new List<GetPixIDFromSubaccountResponse>();
                return true;
            }

            return false;
        }
        public static void ServerResponded(GetPixIDFromSubaccountResponse IDresponse)
        {
            // Copies the answer's fields into a new object, so later changes to IDresponse do not
            // reach the queued one.
            SocialReturnedFromServer.Add(new GetPixIDFromSubaccountResponse(IDresponse));
        }
    }

    class GetFriendsRequestResponse
    {
        public ServerRequestErrorType error;
        public List<FriendData> friendIds;
    }

    public class FriendData
    {
        public string name, pid;
    }

    class ServerFriends
    {
        /// <summary>
        /// FriendsReturnedFromServer_WithFriendCode fills this, and UpdateGettingFriendFromCode
        /// empties it after adding every entry.
        /// </summary>
        public static List<BrasaVel.User.SocialPairListHolder> socialsForFriendCodes = new List<SocialPairListHolder>();
        /// <summary>
        /// Holds the last error code passed to FriendsReturnedFromServer_WithFriendCode, and is
        /// recorded with each result entry.
        /// </summary>
        public static ServerCommunicationErrorType FriendCodeError;

        internal static void UpdatsServerFriends()
        {

        }
        /// <summary>
        /// For each waiting holder, this adds the player connection from all its pairs and puts its
        /// Pix id in the Friends party. It also posts a GettingFriendByFriendCode result keyed by
        /// the friend code and, when PixBox is in use, queues a friend request message. It returns
        /// false only when nothing is waiting and FriendCodeError is None.
        /// </summary>
        public static bool UpdateGettingFriendFromCode(UserData user)
        {
            if (ServerFriends.socialsForFriendCodes.Count > 0)
            {
                for (int C = 0; C < ServerFriends.socialsForFriendCodes.Count; C++)
                {
                    bool found;
                    SocialPair PixSocial = socialsForFriendCodes[C].GetThisSocialPair(SocialType.Pix, out found);
                    user.connectedPlayers.AddNewPlayerConnection(socialsForFriendCodes[C].GetAllAvaialbleSocialPairs(), ref user.ThisUserWantsToSave, user, false);
                    user.Partylists.AddUserToParty(PixSocial.UID, user.connectedPlayers, PartyType.Friends);


                    //Let the friend request object know that we got someone from the server
                    SocialPair FriendCodeSocial = socialsForFriendCodes[C].GetThisSocialPair(SocialType.FriendCode, out found);
                    // The friend code pair's UID goes into USefullString, so a reader of
                    // serversresults can tell which code the result belongs to.
                    ServerResultsEntry entry = new ServerResultsEntry(CurrentServerRequestType.GettingFriendByFriendCode, ServerFriends.FriendCodeError);
                    entry.USefullString = FriendCodeSocial.UID;
                    ServerRequestPublicStatue.serversresults.Add(entry);

                    if (SocialManagerMain.UsingPixBox)
                    {
                        SendableMessageFromClient theRequestMessage = new SendableMessageFromClient();
                        bool FoundConnectedPlayer;
                        ConnectedPlayer cposada = user.connectedPlayers.GetConnectedPlayerByID(SocialType.Pix, PixSocial.UID, out FoundConnectedPlayer);

                        if (FoundConnectedPlayer)
                        {
                            bool SUCCESS = false;
                            theRequestMessage.ConstructAsFriendRequest(user, cposada, out SUCCESS);

                            if (SUCCESS)
                            {
                                user.pendingsandablemessages.AddSendableMessage(theRequestMessage);
                            }
                        }

                    }
                }

                ServerFriends.socialsForFriendCodes = new List<SocialPairListHolder>();
                return true;
            }

            else if (FriendCodeError != ServerCommunicationErrorType.None)
            {
                // A failure, or a success whose friend was already waiting, ends the request here.
                ServerRequestPublicStatue.serversresults.Add(new ServerResultsEntry(CurrentServerRequestType.GettingFriendByFriendCode, FriendCodeError));
                return true;
            }

            return false;
        }

        /// <summary>
        /// Stores errorcode for UpdateGettingFriendFromCode. On SUCCESS it queues a holder with the
        /// Pix and friend code pairs unless a queued holder already has this Pix id; any other code
        /// queues nothing and is reported only through FriendCodeError.
        /// </summary>
        internal static void FriendsReturnedFromServer_WithFriendCode(string DisplayName, string FriendCode, string SelvanexID, ServerCommunicationErrorType errorcode)
        {
            bool ShouldAdd = true;
            FriendCodeError = errorcode;
            if (FriendCodeError == ServerCommunicationErrorType.SUCCESS)
            {
                ///CHECK IF WE HAV ETHIS CONENCCTION ALREADY//
                for (int C = 0; C < socialsForFriendCodes.Count; C++)
                {
                    // The loop keeps going after a match, and one match is enough to block the
                    // add.
                    if (socialsForFriendCodes[C].AlreadyHasThisUID(SocialType.Pix, SelvanexID, DisplayName, false))
                    {
                        ShouldAdd = false;
                    }
                }

                if (ShouldAdd)
                {
                    //Add new balnk entry
                    SocialPairListHolder tempholder = new SocialPairListHolder();
                    tempholder.AddSocialType(SocialType.Pix, DisplayName, SelvanexID, "", true, null, false);
                    tempholder.AddSocialType(SocialType.FriendCode, DisplayName, FriendCode, "", true, null, false);

                    ServerFriends.socialsForFriendCodes.Add(tempholder);

                }
            }
        }
    }


    public class GetPixIDFromSubaccountResponse
    {
        public string PixUID;
        public string OriginalUID;
        public string DisplayName;
        public SocialType OriginalSocialType;
        public ServerRequestErrorType error;

        public GetPixIDFromSubaccountResponse() { }
        /// <summary>
        /// Copies all five fields one by one into the new instance.
        /// </summary>
        public GetPixIDFromSubaccountResponse(GetPixIDFromSubaccountResponse DeepCopyThis)
        {
            PixUID = DeepCopyThis.PixUID;
            OriginalUID = DeepCopyThis.OriginalUID;
            error = DeepCopyThis.error;
            OriginalSocialType = DeepCopyThis.OriginalSocialType;
            DisplayName = DeepCopyThis.DisplayName;
        }
    }

    public class PendingFriendFromServer
    {
        public string PixUID;
        public string OriginalUID;
        public SocialType OriginalSocialType;
    }


}
