/*
 * Turns social and account actions into server requests and routes the answers back. Each call
 * fills an argument object, usually with IDs given a Channel prefix by SocialTypes.PrependReturn,
 * and constructs a Do* request with a response method; the request object is not kept. Responses
 * are written into static holders in other classes, as errors and waiting flags, or are queued in
 * static lists here. Static and instance methods share the same static state: display names wait
 * in NamesRetrieved until ScrubNames applies them, and the last account lookup is remembered so
 * that a failed ghosting can repeat it.
 */
using Spring.Comms;
using System.Collections.Generic;
using BrasaVel.ServerQuery;
using BrasaVel.ServerQuery.Party;
using BrasaVel.Server;
using TRC_Helper;
using TRC_Helper.MessageRenderer;
using BrasaVel.ServerQuery.SubAccounts;
using BrasaVel.Friends;
using Spring.DataBinding.Data;
using BrasaVel.ServerQuery.PixBoxStuff;
using BrasaVel.ServerQuery.userNames;
using BrasaVel.ServerQuery.Friend;
using BrasaVel.User;
using SelvanexManager = BrasaVel.Selvanex.SelvanexManager;
using BrasaVel.Party;
using BrasaVel.Selvanex;
using BrasaVel.AccountConflict;
using Alert = TRC_Helper.MessageRenderer.Alert;

namespace BrasaVel.ServerQuery {
    internal partial class SocialSereverQueries
    {
        /// <summary>
        /// Buffered name lookups, at most one per UID, filled by GotDisplayNameFromServer and
        /// emptied by ScrubNames; a failed lookup holds the text "null" as its name.
        /// </summary>
        private static List<SocialPair> NamesRetrieved = new List<SocialPair> ();
        /// <summary>
        /// Each friend or party answer is appended here, and nothing in this class removes entries.
        /// </summary>
        internal static List<ServerReturendPartyHolder> serverreturnedparties = new List<ServerReturendPartyHolder> ();
        /// <summary>
        /// Set by GetExisitingAccountFromServer and read by ServerResponseToGhostAccount to repeat
        /// that lookup after a ghosting error.
        /// </summary>
        private static string LastSelvanexUID;
        private static SocialType Lastsocialtyperequested;

        public static void GetFriendList(string pixId)
        {
            GetFriends goodFriends = new GetFriends();
            // The ID is sent in Channel-prefixed form, and the answer is queued in
            // serverreturnedparties through GotPartyListListFromServer.
            goodFriends.p = SocialTypes.PrependReturn(SocialType.Channel, pixId);
            new DoGetFriends(GotPartyListListFromServer, goodFriends);
        }
        internal static void DoDeleteRequest(DEL_DoDeleteRequestCallBack callback, DeletionRequests.TypeOfDeletion _typeOfDelete, string _PixID, string _SubAccountID)
        {
            DeleteFromServer toServer = new DeleteFromServer();
            // The deletion kind travels as its integer value, and both account IDs are sent
            // without any prefix.
            toServer.t = (int)_typeOfDelete;
            toServer.p = _PixID;
            toServer.s = _SubAccountID;
            DoDeleteFromServer doServ = new DoDeleteFromServer(toServer, callback);
        }



        public static void ServerCall_UpdateName(string SelvanexUID, string newName)
        {
            UpdateName update = new UpdateName();
            update.n = newName;
            update.i = SocialTypes.PrependReturn(SocialType.Channel, SelvanexUID);
            DoUpdateNameRequest doReq = new DoUpdateNameRequest(ServerResponseToUpdateName, update);
        }

        public static void ServerResponseToUpdateName(ServerRequestResponse resp)
        {
            // The error is stored before IsWaitingForServer is cleared, so code that waits on the
            // flag finds the error already in place.
            SetDisplayName.SetNameResponse.error = resp.error;
            SetDisplayName.SetNameResponse.IsWaitingForServer = false;
        }
        public void GetDisplayName(ConnectedPlayer friend)
        {
            bool b;
            // The lookup runs only when the friend has a Channel pair; otherwise nothing is
            // requested.
            var pair = friend.socialdata.GetThisSocialPair(SocialType.Channel, out b);
            if (b)
                ServerCall_GetName(GotDisplayNameFromServer, pair.UID);
        }


        public static void GetPlayerDisplayName(string pixid)
        {
            GetName goodFriends = new GetName();
            goodFriends.p = SocialTypes.PrependReturn(SocialType.Channel, pixid);
            // The answer goes to ServerResponseToGetPlayerName, which fills the player's own name
            // holder.
            DoGetNameRequest doReq = new DoGetNameRequest(ServerResponseToGetPlayerName, goodFriends);
        }

        public static void ServerResponseToGetPlayerName(ServerRequestResponse resp)
        {
            // Same order as the name update: values first, then the waiting flag.
            GetOwnDisplayName.GetNameResponse.error = resp.error;
            GetOwnDisplayName.GetNameResponse.DisplayNameRetrieved = resp.displayName;
            GetOwnDisplayName.GetNameResponse.IsWaitingForServer = false;
        }

        public void ServerCall_GetName(Del_GotFriendName _Del_GotFriendName, string SelvanexUID)
        {
            GetName goodFriends = new GetName();
            goodFriends.p = SocialTypes.PrependReturn(SocialType.Channel, SelvanexUID);
            // The answer goes to ServerResponseToGetName, which passes its fields on to
            // GotDisplayNameFromServer.
            DoGetNameRequest doReq = new DoGetNameRequest(ServerResponseToGetName, goodFriends);
        }
        public void ServerResponseToGetName(ServerRequestResponse resp)
        {
            GotDisplayNameFromServer(resp.pixId, resp.displayName, resp.error);
        }
        public void GotDisplayNameFromServer(string SelvanexUID, string Name, ServerRequestErrorType error)
        {
            bool foundIt = false;
            // The scan checks whether this UID is already buffered, and a repeat answer for it is
            // then ignored.
            for (int i = 0; i < NamesRetrieved.Count; i++) {
                if (NamesRetrieved[i].UID == SelvanexUID) {
                    foundIt = true;
                }
            }
            if (!foundIt) {
                // Example: success buffers the real name; PixID_Ghosted buffers nothing; any other
                // error buffers "null", which ScrubNames later skips but which still blocks
                // another entry for that UID until the buffer is cleared.
                if (error == ServerRequestErrorType.NoError_EverythingIsGreat)
                    NamesRetrieved.Add(new SocialPair(SocialType.Channel, SelvanexUID, Name, ""));
                else if (error != ServerRequestErrorType.PixID_Ghosted)
                    NamesRetrieved.Add(new SocialPair(SocialType.Channel, SelvanexUID, "null", ""));
            }

        }



        public void TryToGetPixBoxMessages(string pixID, List<string> DeleteTheseMessages)
        {
            ServerCall_GetPixMessage(pixID, OnServerRespondedToPixBoxMessageQuery, DeleteTheseMessages);
        }

        public void ServerCall_GetPixMessage(string pixID, DEL_ServerRespondedToPixBoxMessageQuery callback, List<string> DeleteTheseMessages)
        {
            GetInbox getargs = new GetInbox();
            getargs.i = SocialTypes.PrependReturn(SocialType.Channel, pixID);
            getargs.r = DeleteTheseMessages;
            DoGetInbox doGetRequest = new DoGetInbox(getargs, callback);
        }

        public void OnServerRespondedToPixBoxMessageQuery(List<PixPackage> _pixmessage, ServerRequestErrorType _error, List<string> DeleteTheseMessages)
        {
            // Only on success is each package's SID stripped of its prefix and the package written
            // back at the same index; a null list is left alone.
            if ((_error == ServerRequestErrorType.NoError_EverythingIsGreat)) {
                //removed prepend
                if (_pixmessage != null)
                    for (int i = 0; i < _pixmessage.Count; i++) {
                        PixPackage pix = _pixmessage[i];
                        pix.SID = SocialTypes.StripPrepend(pix.SID);
                        _pixmessage[i] = pix;
                    }
            }
            // The manager is told in every case, errors included, along with the original delete
            // list.
            PixBoxRequestManager.ServerResponded(_pixmessage, _error, DeleteTheseMessages);
        }



        public static void TryToSendSelvanexMessageToOtherUser(PixPackage pxipackage, string UIDtoSendTo)
        {
            ServerCallSendMessageToOtherUser(pxipackage, UIDtoSendTo);
        }

        public static void MockServerCallSendMessageToOtherUser(PixPackage pxipackage, string UIDtoSendTo, DEL_ServerRespondedToSendMessageToOtehrUser outdelegate)
        {
            // Answers with success at once and sends nothing to the server.
            outdelegate(ServerRequestErrorType.NoError_EverythingIsGreat);
        }



        public static void ServerCallSendMessageToOtherUser(PixPackage pixpackage, string UIDtoSendTo)
        {
            PushToInbox pushMessage = new PushToInbox();
            pushMessage.p = pixpackage;
            // Only the recipient is prefixed; the package is sent as given.
            pushMessage.r = SocialTypes.PrependReturn(SocialType.Channel, UIDtoSendTo);
            DoPushToInboxRequest DoPixPackRequest = new DoPushToInboxRequest(pushMessage, ServerRespondedTpoSendMessageToOtehrUser);
        }

        public static void ServerRespondedTpoSendMessageToOtehrUser(ServerRequestErrorType errortype)
        {
            SendMessageUpdater.response.error = errortype;
            // Stored in the same order as the name responses: the error first, then the waiting
            // flag.
            SendMessageUpdater.response.IsWaitingForSever = false;
        }




        public static bool ScrubNames(ConnectedPlayers friendslist, SocialPairListHolder socialpaircontainer, UserData user)
        {
            // Returns true only when the buffer had entries, and then empties it, even of names
            // that were skipped.
            if (NamesRetrieved.Count > 0) {
                for (int i = 0; i < NamesRetrieved.Count; i++) {
                    // Entries whose name is "null" or empty are dropped without being applied.
                    if (NamesRetrieved[i].GetDisplayName() != "null" && !string.IsNullOrEmpty(NamesRetrieved[i].GetDisplayName())) {
                        // The player's own id: the name becomes the player's display name.
                        if (socialpaircontainer.AlreadyHasThisUID(NamesRetrieved[i].GetThisSocialtype(), NamesRetrieved[i].UID, NamesRetrieved[i].GetDisplayName(), false))
                            socialpaircontainer.PrimaryDisplayName = NamesRetrieved[i].GetDisplayName();
                        else
                            friendslist.UpdateDisplayName(NamesRetrieved[i].UID, NamesRetrieved[i].GetThisSocialtype(), NamesRetrieved[i].GetDisplayName(), true);
                    }
                }
                // A new list replaces the old one, so each buffered lookup is applied at most
                // once; for example, entries A named Bob and B named "null" apply Bob, drop B, and
                // return true.
                NamesRetrieved = new List<SocialPair>();
                return true;
            }
            return false;
        }

        internal static void GetPartyFromServer(PartyType _partyType, string pixid, string clanid)
        {
            ServerCall_GetParty(_partyType, pixid, clanid);
        }
        internal static void GetListOfPartiesFromServer(int numberOfEntries, DEL_ServerRespondedToGetListOfClanForBrowsing callback)
        {
            GetListOfParties getListsArgs = new GetListOfParties();
            // n carries the number of parties to list, and the callback receives the server's
            // answer directly.
            getListsArgs.n = numberOfEntries;
            DoGetListOfPartiesForBrowsing DoPartyListRequest = new DoGetListOfPartiesForBrowsing(getListsArgs, callback);
        }

        public static void GotListofPartiesFromServer(ServerRespondedToGetListOfPartyRequest resp)
        {

        }

        public static void GotPartyListListFromServer(List<string> SelvanexUIDs, List<string> DisplayNames, PartyType _partyType, ServerRequestErrorType error)
        {
            // There is no check for repeats, so each answer adds one holder.
            serverreturnedparties.Add(new ServerReturendPartyHolder(SelvanexUIDs, DisplayNames, _partyType, error));
        }





        public static void ServerResponseToGetParty(ServerRequestResponse resp)
        {
            // The integer party type in the response is cast back to PartyType.
            GotPartyListListFromServer(resp.pixIds, resp.friendDisplayNames, (PartyType)resp.partyType, resp.error);
        }

        public static void ServerResponseToAddOrUpdateParty(ServerRequestResponse resp)
        {

        }

        public static void GetFriendsSelvanexUIDFromSecondaryAccount(SocialType SubAccount, string UID)
        {
            // The answer is routed to ServerRespondedToGetPixIDFromSubAcoount.
            ServerCall_GetSelvanexUIDFromSubAccount(ServerRespondedToGetPixIDFromSubAcoount, SubAccount, UID);

        }

        public static void MockServerCall_GetSelvanexUIDFromSubbacount(DEL_ServerRespondedToGetPixIDFromSubAcoount outdelegate, SocialType SubAccount, string UID)
        {
        }
        public static void ServerCall_GetSelvanexUIDFromSubAccount(DEL_ServerRespondedToGetPixIDFromSubAcoount outDelegate, SocialType SubAccount, string UID)
        {
            GetPixIDFromSubAccount getpixidfromsubAccountArgs = new GetPixIDFromSubAccount();

            getpixidfromsubAccountArgs.t = (int)SubAccount;
            // Here the type field holds the sub-account's own type as an integer, and the UID is
            // prefixed with that type rather than with Channel.
            getpixidfromsubAccountArgs.i = SocialTypes.PrependReturn(SubAccount, UID);
            DoGetPixIDFromSubAccount DoGetPixRequest = new DoGetPixIDFromSubAccount(getpixidfromsubAccountArgs, ServerRespondedToGetPixIDFromSubAcoount
            );
        }



        public static void ServerRespondedToGetPixIDFromSubAcoount(BrasaVel.ServerQuery.Friend.GetPixIDFromSubaccountResponse IDresponse)
        {
            // The answer is passed on to FriendPendingPixonas unchanged.
            FriendPendingPixonas.ServerResponded(IDresponse);
        }


        public static void GetFriendWithFriendCode(string FriendCode)
        {
            // The shared error is reset first, so a result left from an earlier lookup is cleared
            // before the new request is sent.
            ServerFriends.FriendCodeError = ServerCommunicationErrorType.None;
            ServerCallGetFriendFromCode(FriendCode);
        }
        internal static void ServerCallGetFriendFromCode(string FriendCode)
        {
            GetFriendFromCode getargs = new GetFriendFromCode();
            getargs.f = FriendCode;
            DoGetFriendFromCodeRequest doGetRequest = new DoGetFriendFromCodeRequest(ServerResponseToGetFriendCode, getargs);
        }

        public static void ServerResponseToGetFriendCode(ServerRequestResponse resp)
        {
            // Maps the server result: NoError gives SUCCESS with the code, name and ID;
            // FriendCode_NotFound gives NotFound; any other error gives UnknownError; both failure
            // cases pass null for all three values.
            if (resp.error == ServerRequestErrorType.NoError_EverythingIsGreat) {
                GotFriendFromFriendCode(resp.friendCode, resp.displayName, resp.pixId, ServerCommunicationErrorType.SUCCESS);
            }
            else if (resp.error == ServerRequestErrorType.FriendCode_NotFound) {
                GotFriendFromFriendCode(null, null, null, ServerCommunicationErrorType.NotFound);
            }
            else {
                GotFriendFromFriendCode(null, null, null, ServerCommunicationErrorType.UnknownError);
            }
        }

        public static void GotFriendFromFriendCode(string FriendCode, string DisplayName, string SelvanexUID, ServerCommunicationErrorType errorcode)
        {
            ServerFriends.FriendsReturnedFromServer_WithFriendCode(DisplayName, FriendCode, SelvanexUID, errorcode);
        }





        internal static void ServerCall_RegisterSubAccount(SocialType inSocialTypeToRegister, string UIDOfSocialType, string aTokenOfSocialType, string PixUID)
        {
            RegisterAccountRequest DoThisRequest = new RegisterAccountRequest();
            DoThisRequest.socialTypeToAdd = inSocialTypeToRegister;

            // An empty or null PixUID is sent as an empty string with no prefix; otherwise the ID
            // gets the Channel prefix.
            if (!string.IsNullOrEmpty(PixUID))
                DoThisRequest.selvanexID =
                    SocialTypes.PrependReturn(SocialType.Channel, PixUID);
            else
                DoThisRequest.selvanexID = "";

            DoThisRequest.accessToken = aTokenOfSocialType;
            // The sub-account ID carries the prefix of the type being registered.
            DoThisRequest.subAccountID =
                SocialTypes.PrependReturn(inSocialTypeToRegister, UIDOfSocialType);
            DoRegisterAccount DoRegReq = new DoRegisterAccount(DoThisRequest, ServerResponseToRegisterAccount);
        }

        public static void ServerResponseToRegisterAccount(SubAccountServerResponse resp)
        {
            SubAccountRegistration.AddResult(resp);
        }


        public void GetExisitingAccountFromServer(string SelvanexUID, SocialType socialtyperequested)
        {
            LastSelvanexUID = SelvanexUID;
            Lastsocialtyperequested = socialtyperequested;
            GetAccount getdoer = new GetAccount();
            getdoer.p = SocialTypes.PrependReturn(SocialType.Channel, SelvanexUID);
            getdoer.s = (int)socialtyperequested;
            DoGetExisitngAccount doget = new DoGetExisitngAccount(getdoer, ServerResponseGetExisiting);
        }

        public void ServerResponseGetExisiting(ServerRequestResponse resp)
        {
            // The ID, social type, game ID and error of the answer are stored through
            // SecondaryAccountRequests.
            SecondaryAccountRequests.StoreSecondaryAccount(resp.pixId, resp.socialType, resp.gameId, resp.error);
        }

        public void ServerCallDoGhostAccount(string LocalPixID, string ServerReturnedPixIDWeWillSwitchTo, string CurrentFriendCode)
        {
            GhostAccount doGhosting = new GhostAccount();
            // Both the old local ID and the ID to switch to get the Channel prefix, while the
            // friend code is sent as given.
            doGhosting.o = SocialTypes.PrependReturn(SocialType.Channel, LocalPixID);
            doGhosting.n = SocialTypes.PrependReturn(SocialType.Channel, ServerReturnedPixIDWeWillSwitchTo);
            doGhosting.f = CurrentFriendCode;
            DoGhostAccountRequest doGHostAccReq = new DoGhostAccountRequest(doGhosting, ServerResponseToGhostAccount);
        }
        public void ServerResponseToGhostAccount(ServerRequestResponse resp)
        {
            if (resp.error != ServerRequestErrorType.NoError_EverythingIsGreat) {
                // On error, the account lookup is repeated with the stored values, not the
                // ghosting, while the counter is below 4; starting from 0 that allows four
                // retries, and the fifth error raises an alert instead.
                if (AccountConflictStatus.GhostRetryCounter < 4) {
                    AccountConflictStatus.GhostRetryCounter += 1;
                    GetExisitingAccountFromServer(LastSelvanexUID, Lastsocialtyperequested);
                }
                else {
                    TRC_Main.CreateAlert(Alert.AlertType.Error, "a", "b");
                }
            }
            else {
                // Only success ends the conflict here, and the retry counter is not reset.
                ServerQueryManager.AccountResolved();
            }
        }
        public void ServerCallAddOrUpdateLeaderboard(string id, string name, int score, string cs)
        {
            AddOrUpdateLeaderboard argstopass = new AddOrUpdateLeaderboard();
            // Leaderboard IDs and names are sent as given, without the prefix that other requests
            // add.
            argstopass.i = id;
            argstopass.n = name;
            argstopass.s = score;
            argstopass.c = cs;
            // The ID is recorded on the class before the request is sent.
            LeaderboardEntryID = id;
            DoAddOrUpdateLeaderboard DoRequest = new DoAddOrUpdateLeaderboard(ServerRespondedToAddOrUpdateLeaderboard, argstopass);
        }

        public void ServerCallGetLeaderboard(string id, int numEntriesToRetrieve, int startingIndex, LeaderboardType type, List<string> idsToGet)
        {
            GetLeaderboard argstopass = new GetLeaderboard();
            argstopass.i = id;
            argstopass.n = numEntriesToRetrieve;
            argstopass.s = startingIndex;
            argstopass.t = type;
            // g carries an explicit list of IDs alongside the range fields n and s.
            argstopass.g = idsToGet;
            DoGetLeaderboard DoRequest = new DoGetLeaderboard(ServerRespondedToGetLeaderboard, argstopass);
        }
    }
}
