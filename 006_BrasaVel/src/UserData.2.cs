using System;
using System.Collections.Generic;
using Spring.Comms;
using GalvoVio;
using System.IO;
using BrasaVel.ServerQuery;
using BrasaVel.PixBox.Messages;
using BrasaVel.Friends;
using BrasaVel.User;
using BrasaVel.User.Invites;
using BrasaVel.Achievements;
using BrasaVel.Utils;
using BrasaVel.PixBox;
using BrasaVel.User.PixBox;
using BrasaVel.User.U_Events;

namespace BrasaVel{

	/// <summary>
	/// Holds one player's social profile and saves it in numbered blocks (V1, V2, V4 to V7, V9 to
	/// V12). Each SaveVn writes fields in the same order its LoadVn reads them, so a change to one
	/// side must be made on the other and in both the Writer and the BinaryWriter versions.
	/// </summary>
	public class UserData{
		/// <summary>
		/// container for social types, contains a list of account information (id, username, token ect) and a flag for if that account has been registered with the selvanex server
		/// </summary>
		public SocialPairListHolder socialpaircontainer;

		/// <summary>
		/// Friends list
		/// </summary>
		public ConnectedPlayers connectedPlayers;

		/// <summary>
		/// combined achievement tracking system, handls platform specific achievements and custom achievments and wraps it all up into one interface
		/// </summary>
		public UserAchievements Achievements;

		/// <summary>
		/// Combined party lists, handling the lists as one interface
		/// </summary>
		public PartyLists Partylists;

		/// <summary>
		/// container for the friends that are waiting to be updated or added
		/// </summary>
		public PendingConnections connectionswaitingtoBeAdded;

		/// <summary>
		/// Flag that shows this user has changes that should be saved
		/// </summary>
		public bool ThisUserWantsToSave;

		/// <summary>
		/// Flag that shows a sub account still has to be registered on the server
		/// </summary>
		public bool HasSubAccountToRegisterOnServer;

		/// <summary>
		/// units messages from pix
		/// </summary>
		public PixMessages pixmessages;

		/// <summary>
		/// messages that can be sent to the server - friend requests ect
		/// </summary>
		public PendingMessagesToSend pendingsandablemessages;

		/// <summary>
		/// Log that hold sub accounts to be requested for deltion later
		/// </summary>
		private SubAccountsToDelete subaccountdeltion;

		/// <summary>
		/// List of events that this user is permited to interact with
		/// </summary>
		public BrasaVel.User.U_Events.UserEvents userEvents;

		/// <summary>
		/// Previous pix user identifiers
		/// </summary>
		private List<String> OldPixUIDs = new List<string>();

		/// <summary>
		/// Invites
		/// </summary>
		public PartyInvites partyInvites;

		/// <summary>
		/// List of which signins have previously been attempted
		/// </summary>
		private bool[] HasTriedToSignInAtLeastOne = new bool[24];

		/// <summary>
		/// List of which signins have previously been skipped, and will not be tried agina
		/// </summary>
		private bool[] SkippedSignIn;

		/// <summary>
		/// Flag that shows social platforms that should be skipped on sign-in
		/// </summary>
		public bool[] DoNotTryToResignInToThis = new bool[24];

		/// <summary>
		/// Live stats
		/// </summary>
		public BrasaVel.User.LStats.LiveStats livestats;

		/// <summary>
		/// Every sub-object is created here, so the Load methods that fill an existing object rely
		/// on this constructor having run first.
		/// </summary>
		public UserData(){
			livestats = new BrasaVel.User.LStats.LiveStats();
			userEvents = new BrasaVel.User.U_Events.UserEvents();
			socialpaircontainer = new SocialPairListHolder ();
			Achievements = new UserAchievements ();
			connectedPlayers = new ConnectedPlayers ();
			Partylists = new PartyLists ();
			// This array holds 13 entries while the other two sign-in arrays hold 24, so a
			// SocialType whose value is 13 or more cannot be stored here and indexing with it
			// throws.
			SkippedSignIn = new bool[13];
			connectionswaitingtoBeAdded = new PendingConnections ();
			pixmessages = new PixMessages ();
			pendingsandablemessages = new PendingMessagesToSend ();
			subaccountdeltion = new SubAccountsToDelete ();
			partyInvites = new PartyInvites ();
		}

		/// <summary>
		/// Scrubs all the parties.
		/// </summary>
		public void ScrubAllParties(){
			// Removes entries from the friends list by checking them against the party lists.
			connectedPlayers.ScrubAgainstParties (Partylists);
		}

		/// <summary>
		/// Determines whether this instance has pix identifier.
		/// </summary>
		/// <returns><c>true</c> if this instance has pix identifier; otherwise, <c>false</c>.</returns>
		public bool HasPixID(){
			return socialpaircontainer.HasPixID ();
		}

		/// <summary>
		/// Gets if this instance wants to save.
		/// </summary>
		/// <returns><c>true</c>, if this instance wants to save was gotten, <c>false</c> otherwise.</returns>
		public bool GetThisUserWantsToSave(){
			return ThisUserWantsToSave;
		}

		/// <summary>
		/// Sets if this instance wants to save.
		/// </summary>
		/// <param name="SetToThis">If set to <c>true</c> set to this.</param>
		public void SetThisUserWantsToSave(bool SetToThis){
			ThisUserWantsToSave = SetToThis;
		}

		/// <summary>
		/// Gets the pix user identifier.
		/// </summary>
		/// <returns>The pix user identifier.</returns>
		/// <param name="HasThisSocial">If set to <c>true</c> has this social.</param>
		public string GetPixUID(out bool HasThisSocial){
			//Have to include the data for the self social identity of a sub account
			SocialPair self = socialpaircontainer.GetThisSocialPair (SocialType.SPRING_ACCOUNT, out HasThisSocial);
			// With no SPRING_ACCOUNT pair, callers get an empty string and HasThisSocial is false;
			// check the flag rather than the string.
			if (HasThisSocial) {
				return self.UID;
			} else {
				return "";
			}
		}

		/// <summary>
		/// Gets the score from local event.
		/// </summary>
		/// <returns>The score from local event.</returns>
		/// <param name="EventUID">Event Identifier</param>
		public int GetScoreFromLocalEvent(String EventUID){
			return userEvents.GetScoreFromLocalEvent (EventUID);
		}

		/// <summary>
		/// Adds the score touser events.
		/// </summary>
		/// <param name="NewScore">New score.</param>
		/// <param name="EventUID">Event Identifier</param>
		public void AddScoreTouserEvents(int NewScore, String EventUID){
			userEvents.AddScoreTouserEvents (NewScore, EventUID);
		}

		/// <summary>
		/// Sets the new display name.
		/// </summary>
		/// <param name="NewDisplayName">New display name.</param>
		/// <param name="SetToUpload">If set to <c>true</c> set to upload.</param>
		public void SetNewDisplayName(string NewDisplayName, bool SetToUpload = false){
			// The new name is kept locally and marked as not uploaded before any server call is
			// made, so a failed or skipped upload can still be retried later.
			socialpaircontainer.PrimaryDisplayName = NewDisplayName;
			socialpaircontainer.DisplayNameHasBeenUploadedToServer = false;
			bool HasThisSocial = false;

			//make sure there is actually a spring account to set the display name for
			SocialPair pair = socialpaircontainer.GetThisSocialPair (SocialType.SPRING_ACCOUNT, out HasThisSocial);

			// The upload is sent only when asked for and only when a SPRING_ACCOUNT exists,
			// because its UID is what the server request needs.
			if (SetToUpload) {
				if(HasThisSocial){
					ServerQueryManager.TryToUpdateDisplayName (NewDisplayName, pair.UID);
				}
			}

		}

		/// <summary>
		/// Gets the display name of the friend from server.
		/// </summary>
		/// <param name="friend">Friend.</param>
		public void GetFriendDisplayNameFromServer(ConnectedPlayer friend){
			ServerQueryManager.GetDisplayNames (friend);
		}

		/// <summary>
		/// Gets my display name from server.
		/// </summary>
		public void GetMyDisplayNameFromServer(){
			ServerQueryManager.GetPlayerDisplayName (this);
		}

		/// <summary>
		/// Gets my display name as string.
		/// </summary>
		/// <returns>My display name as string.</returns>
		public string GetMyDisplayNameAsString(){
			return socialpaircontainer.PrimaryDisplayName;
		}

		/// <summary>
		/// Gets own friend code
		/// </summary>
		/// <param name="forConflictRefresh">If set to <c>true</c> for conflict refresh.</param>
		public void GetOwnFriendCode( bool forConflictRefresh = false){
			ServerQueryManager.GetOwnFriendCode (this, forConflictRefresh);
		}

		/// <summary>
		/// Gets the friends list.
		/// </summary>
		public void GetFriendsList(){
			ServerQueryManager.GetFriendsList (this);
		}

		/// <summary>
		/// Removes the pending sub account for deletion.
		/// </summary>
		/// <param name="RemoveThisID">Remove this Id.</param>
		public void RemovePendingSubAccountForDeletion(string RemoveThisID){
			// The deletion log sets ThisUserWantsToSave through the ref argument when it changes,
			// so the save flag follows the log.
			subaccountdeltion.RemovePendingDeleteRequest (RemoveThisID, ref ThisUserWantsToSave);
		}

		/// <summary>
		/// Adds the sub account for deletion from server.
		/// </summary>
		/// <param name="socialtype">Socialtype.</param>
		/// <param name="UID">UID.</param>
		public void AddSubAccountForDeletionFromServer(SocialType socialtype, string UID){
			subaccountdeltion.AddNewSubAccountToDelete (UID, socialtype, ref ThisUserWantsToSave);
		}

		/// <summary>
		/// Gets the friend by UID.
		/// </summary>
		/// <returns>The friend by UID.</returns>
		/// <param name="Pix_UID">Pix_U ID.</param>
		/// <param name="FriendExisted">If set to <c>true</c> friend existed.</param>
		public ConnectedPlayer GetFriendByUID(string Pix_UID, out bool FriendExisted){
			// This is a linear scan, so a lookup costs time in proportion to the number of
			// friends. When no friend matches, the method returns null and FriendExisted stays
			// false.
			FriendExisted = false;
			bool HasThisSocial;

			//go throught the connected players list
			for (int x=0; x<connectedPlayers.connectedplayers.Count; x++) {
				//if the user id for the spring account for the player is the same as the one passed in return the user with all relevant data
				if (connectedPlayers.connectedplayers [x].socialdata.GetThisSocialPair (SocialType.SPRING_ACCOUNT, out HasThisSocial).UID == Pix_UID) {
					FriendExisted = true;
					return connectedPlayers.connectedplayers [x];
				}
			}

			//if no user with this id was found, null is returned
			return null;
		}

		/// <summary>
		/// Removes the friend by UID.
		/// </summary>
		/// <param name="UID">UID of the friend to remove</param>
		/// <param name="removeFromThisPartyType">Remove from this party type</param>
		/// <param name="WasRemoved">If set to <c>true</c> was removed.</param>
		/// <param name="sendMessage">If set to <c>true</c> send message.</param>
		public void RemoveFriendByUID(string UID, PartyType removeFromThisPartyType, out bool WasRemoved, bool sendMessage = false){
			// The player is removed from one party only. They leave the friends list only when no
			// party still contains them; for example, a player in two parties stays connected
			// after being removed from one.
			Partylists.RemoveThisUserFromSpecificParty (UID, removeFromThisPartyType, out WasRemoved);
			if (WasRemoved) {
				List<PartyType> containingparties;
				Partylists.GetPartiesContainingThisUser (UID, out containingparties);
				if (containingparties.Count == 0) {
					connectedPlayers.RemoveConnectedPlayer (UID);
				}
			}
			// A remove-friend message is queued only when the removal really happened, the caller
			// asked for it, and this user has a SPRING_ACCOUNT UID to send it from.
			if (SocialManagerMain.UsingPixBox && WasRemoved && sendMessage) {
				SendableMessageFromClient removefriendmessage = new SendableMessageFromClient ();
				bool HasSpringAccount;
				SocialPair selfsocial = socialpaircontainer.GetThisSocialPair (SocialType.SPRING_ACCOUNT, out HasSpringAccount);
				if (HasSpringAccount) {
					List<PartyType> removefromparties = new List<PartyType> ();
					removefromparties.Add (removeFromThisPartyType);
					removefriendmessage.ConstructAsRemoveFriend (this, selfsocial.UID, UID, removefromparties);
					pendingsandablemessages.AddSendableMessage (removefriendmessage);
				}
			}
		}

		/// <summary>
		/// Sends the party invite to friends.
		/// </summary>
		/// <param name="partyType">Party type.</param>
		/// <param name="socialPair">Friend.</param>
		public void SendPartyInviteToFriends(PartyType partyType, SocialPair socialPair){
			// The foundSelf result is not checked before party is used.
			bool foundSelf = false;
			PartyList party = Partylists.GetThisParty (partyType, out foundSelf);
			if (SocialManagerMain.UsingPixBox) {
				bool foundFriend;
				SendableMessageFromClient addToPartyMessage = new SendableMessageFromClient ();
				addToPartyMessage.ConstructAsInviteFriendToClan (this, partyType, party.GetClanDescriptor().ClanID, party.GetClanDescriptor().ClanName, socialPair.UID, out foundFriend);
				// The invite is queued only when the message builder found the friend.
				if (foundFriend) {
					pendingsandablemessages.AddSendableMessage (addToPartyMessage);
				}
			}
		}


		/// <summary>
		/// Adds the friend.
		/// </summary>
		/// <param name="freindsocialsForOneFriend">Freindsocials for one friend.</param>
		/// <param name="PartiesToAddTo">Parties to add to.</param>
		public void AddFriend(List<SocialPair> freindsocialsForOneFriend, List<PartyType> PartiesToAddTo){
			//asumes the socials are all from one friend
			int location_of_sprring_account = -1;
			// Only a list that contains a SPRING_ACCOUNT pair is added; if there are several, the
			// last one wins. Party membership is keyed by that pair's UID.
			for (int x = 0; x < freindsocialsForOneFriend.Count; x++) {
				if (freindsocialsForOneFriend [x].GetThisSocialtype () == SocialType.SPRING_ACCOUNT) {
					location_of_sprring_account = x;
				}
			}
			if (location_of_sprring_account > -1) {
				connectedPlayers.AddNewPlayerConnection (freindsocialsForOneFriend, ref ThisUserWantsToSave, this);
				for (int x = 0; x < PartiesToAddTo.Count; x++) {
					Partylists.AddUserToParty (freindsocialsForOneFriend [location_of_sprring_account].UID, connectedPlayers, PartiesToAddTo [x]);
				}
			}
		}

		/// <summary>
		/// Pixes the user identifier was changed.
		/// </summary>
		/// <param name="OldPixID">Old pix identifier.</param>
		/// <param name="NewPixID">New pix identifier.</param>
		public void PixIDWasChanged(String OldPixID, String NewPixID){
			// If the changed ID belongs to this user, the old ID is kept in OldPixUIDs, which
			// SaveV9 writes out. Otherwise the ID is treated as a friend's and is rewritten in the
			// friend and party lists. In both cases the profile is marked for saving.
			if (socialpaircontainer.PixIDWasChanged (OldPixID, NewPixID)) {
				OldPixUIDs.Add (OldPixID);
			}else{
				connectedPlayers.PixIDWasChanged (OldPixID, NewPixID, Partylists);
			}
			ThisUserWantsToSave = true;
		}

		/// <summary>
		/// Adds the friend.
		/// </summary>
		/// <param name="freindsocials_assumedToBeDifferentFriends">Freindsocials_assumed to be different friends.</param>
		/// <param name="partyToAddTo">Party to add to.</param>
		/// <param name="AlsoSendFriendRequest">If set to <c>true</c> also send friend request.</param>
		public void AddFriend(List<SocialPair> freindsocials_assumedToBeDifferentFriends, PartyType partyToAddTo, bool AlsoSendFriendRequest) {
			//Assumes that all the List items are socials for different friends
			for (int x = 0; x < freindsocials_assumedToBeDifferentFriends.Count; x++) {
				//only sprring accounts can be added immidiatly
				if (freindsocials_assumedToBeDifferentFriends [x].GetThisSocialtype () == SocialType.SPRING_ACCOUNT) {
					// SPRING_ACCOUNT pairs become connections at once. Every other type waits in
					// the pending list until it can be resolved.
					if (connectedPlayers.AddNewPlayerConnection (freindsocials_assumedToBeDifferentFriends [x].GetThisSocialtype (), freindsocials_assumedToBeDifferentFriends [x].UID, freindsocials_assumedToBeDifferentFriends [x].GetDisplayName (), ref ThisUserWantsToSave, this)) {
						ThisUserWantsToSave = true;
					}
					if (Partylists.AddUserToParty (freindsocials_assumedToBeDifferentFriends [x].UID, connectedPlayers, partyToAddTo)) {
						ThisUserWantsToSave = true;
					}
				} else {
					//if syncing with server is true the friend request message will be automatically added as well
					if (connectionswaitingtoBeAdded.AddPendingConnection (freindsocials_assumedToBeDifferentFriends [x], partyToAddTo, AlsoSendFriendRequest)) {
						ThisUserWantsToSave = true;
					}
				}

			}
		}



		/// <summary>
		/// Tries to get social from server.
		/// </summary>
		/// <param name="socialtype">Social type.</param>
		/// <param name="SelvanexUID">Selvanex UI.</param>
		public void TryToGetSocialFromServer(SocialType socialtype, String SelvanexUID){
			ServerQueryManager.TryToGetExistingAccount (socialtype, SelvanexUID);
		}

		public void GetPartyFromServer(PartyType partytype, string clanId){
			ServerQueryManager.GetPartyFromServer(partytype, this, clanId);
		}

		public void CreateParty(PartyType type, string partyName) {
			ServerQueryManager.CreateParty (this, type, partyName);
		}

		public void ChangePartyName(PartyType type, string partyName, string partyId) {
			ServerQueryManager.ChangePartyName (this, type, partyId, partyName);
		}

		public void FindPartyByID(PartyType type, string partyId) {
			ServerQueryManager.FindPartyById (this, type, partyId);
		}

		public void JoinParty(PartyType type, string partyId) {
			ServerQueryManager.JoinParty (this, type, partyId);
		}

		public void GetParty(PartyType type) {
			ServerQueryManager.GetUserParty (this, type);
		}

		public void ExitParty(PartyType type, string partyId) {
			ServerQueryManager.ExitParty (this, type, partyId);
		}

		public void KickUserFromParty(PartyType type, string partyId, string clanMemberId) {
			ServerQueryManager.KickUserFromParty (this, type, partyId, clanMemberId);
		}

		public void UpdateUserRole(PartyType type, string partyId, string clanMemberId, PartyUserRole role) {
			ServerQueryManager.UpdatePartyUserRole (this, type, partyId, clanMemberId, role);
		}

		/// <summary>
		/// Checks the is this my friend code.
		/// </summary>
		/// <returns><c>true</c>, if is this my friend code was checked, <c>false</c> otherwise.</returns>
		/// <param name="FriendCode">Friend code.</param>
		public bool CheckIsThisMyFriendCode(string FriendCode) {
			bool hasThisSocial;
			SocialPair FriendCodes = socialpaircontainer.GetThisSocialPair (SocialType.FRINED_CODE, out hasThisSocial);
			// If no friend code is stored, this returns false, so any code entered is treated as
			// someone else's.
			return hasThisSocial && FriendCode == FriendCodes.UID;
		}

		/// <summary>
		/// Adds the user from a friend code.
		/// </summary>
		/// <param name="FriendCode">Friend code.</param>
		public void AddUserFromFriendCode(string FriendCode) {
			//If you are entering in your own friend code dont bother doing anything
			if (!CheckIsThisMyFriendCode (FriendCode)) {
				ServerQueryManager.GetFriendFromFriendCode (FriendCode);
			}
		}

		/// <summary>
		/// Sets up achievements.
		/// </summary>
		/// <param name="AchievementID">Achievement identifier.</param>
		/// <param name="socialtype">Socialtype.</param>
		public void SetUpAchievements(List<System.String> AchievementID, SocialType socialtype){
			Achievements.SetUpAchievements (AchievementID, socialtype);
		}

		/// <summary>
		/// Gets the player has tried to signin at least once.
		/// </summary>
		/// <returns><c>true</c>, if player has tried to signin at least once was gotten, <c>false</c> otherwise.</returns>
		/// <param name="socialtype">Socialtype.</param>
		public bool GetPlayerHasTriedToSigninAtLeastOnce(SocialType socialtype){
			// The SocialType value indexes a 24-entry array, so values of 24 or more throw.
			return HasTriedToSignInAtLeastOne [(int)socialtype];
		}

		/// <summary>
		/// Sets the player has tried to sign in at least once.
		/// </summary>
		/// <param name="socialtype">Socialtype.</param>
		public void SetPlayerHasTriedToSignInAtLeastOnce(SocialType socialtype){
			HasTriedToSignInAtLeastOne [(int)socialtype] = true;
		}

		/// <summary>
		/// Adds the type of the social.
		/// </summary>
		/// <param name="socialtype">Socialtype.</param>
		/// <param name="DisplayName">Display name.</param>
		/// <param name="UID">UID.</param>
		/// <param name="AccessToken">Access token.</param>
		/// <param name="GotFromServer">If set to <c>true</c> got from server.</param>
		public void AddSocialType(SocialType socialtype, string DisplayName, string UID, string AccessToken, bool GotFromServer = false){
			// The false argument is always passed here. Callers can choose only GotFromServer.
			socialpaircontainer.AddSocialType (socialtype, DisplayName, UID, AccessToken, false, Partylists, GotFromServer);
		}

		/// <summary>
		/// Gets the this social pair.
		/// </summary>
		/// <returns>The this social pair.</returns>
		/// <param name="socialtype">Socialtype.</param>
		/// <param name="HasThisSocial">If set to <c>true</c> has this social.</param>
		public SocialPair GetThisSocialPair(SocialType socialtype, out bool HasThisSocial){
			// Returns null with HasThisSocial set to false when the container is missing, so
			// callers must check the flag before reading the pair.
			if (socialpaircontainer == null) {
				HasThisSocial = false;
				return null;
			} else {
				return socialpaircontainer.GetThisSocialPair (socialtype, out HasThisSocial);
			}
		}

		/// <summary>
		/// Gets the socials not registered on server.
		/// </summary>
		/// <returns>The socials not registered on server.</returns>
		/// <param name="HasSubAccountToRegisterOnServer">If set to <c>true</c> has sub account to register on server.</param>
		public List<SocialType> GetSocialsNotRegisteredOnServer(ref bool HasSubAccountToRegisterOnServer){
			List<SocialType> NotRegistered = socialpaircontainer.GetSocialsNotRegisteredOnServer ();
			// This only clears the caller's flag and never sets it. A non-empty list leaves the
			// flag as it was.
			if (NotRegistered.Count == 0) {
				HasSubAccountToRegisterOnServer = false;
			}
			return NotRegistered;
		}

		/// <summary>
		/// Updates the socials.
		/// </summary>
		/// <param name="social">Social.</param>
		/// <param name="achievementmanager">Achievementmanager.</param>
		public void UpdateSocials(SocialType social, AchievementManager achievementmanager)
		{
			// Achievements are updated first, then the friends list, then the outgoing message
			// queue.
			Achievements.UpdateAchievements (social, achievementmanager);
			connectedPlayers.UpdateConnectedPlayersList ();
			pendingsandablemessages.UpdatePendingMessagesToSend ();
		}

		/// <summary>
		/// Players the has previously skipped this sign in.
		/// </summary>
		/// <returns><c>true</c>, if has previously skipped this sign in was players, <c>false</c> otherwise.</returns>
		/// <param name="socialtype">Socialtype.</param>
		public bool PlayerHasPreviouslySkippedThisSignIn(SocialType socialtype){
			// The array has 13 entries, so SocialType values of 13 or more throw here and in the
			// two setters below.
			return SkippedSignIn [(int)socialtype];
		}

		/// <summary>
		/// Canceleds the sign in.
		/// </summary>
		/// <param name="socialtype">Socialtype.</param>
		public void CanceledSIgnIn(SocialType socialtype){
			SkippedSignIn [(int)socialtype] = true;
		}

		/// <summary>
		/// Resigns in.
		/// </summary>
		/// <param name="socialtype">Socialtype.</param>
		public void ResignIn(SocialType socialtype){
			SkippedSignIn [(int)socialtype] = false;
		}

		/// <summary>
		/// Resynchs all the achievements.
		/// </summary>
		/// <param name="socialtype">Socialtype.</param>
		/// <param name="achievementmanager">Achievementmanager.</param>
		public void ResynchAllAchievements(SocialType socialtype, AchievementManager achievementmanager){
			Achievements.ResynchAllAchievements (socialtype, achievementmanager);
		}

		/// <summary>
		/// Loads the socials.
		/// </summary>
		/// <param name="reader">Reader.</param>
		/// <param name="VersionNumberFromLoad">Version number from load.</param>
		/// <param name="IsCloudSaveComparrisonLoad">If set to <c>true</c> is cloud save comparrison load.</param>
		public void LoadSocials(Reader reader, int VersionNumberFromLoad, bool IsCloudSaveComparrisonLoad){
			// Live stats are reset on every load rather than read from the save.
			livestats = new BrasaVel.User.LStats.LiveStats ();
			HasSubAccountToRegisterOnServer = false;
			socialpaircontainer.LoadSocials (reader, VersionNumberFromLoad);
			//only do this check and update if this is a normal save load, not a cloud save comparrison load
			if (!IsCloudSaveComparrisonLoad) {
				if (socialpaircontainer.HasAccountToRegisterOnSelvanexServer ()) {
					HasSubAccountToRegisterOnServer = true;
				}
			}
			// Achievements are read after the social pairs, the same order SaveSocials writes
			// them.
			Achievements.LoadUserAchievements (reader, VersionNumberFromLoad);
		}

		/// <summary>
		/// Loads the socials.
		/// </summary>
		/// <param name="binaryreader">Binaryreader.</param>
		/// <param name="VersionNumberFromLoad">Version number from load.</param>
		/// <param name="IsCloudSaveComparrisonLoad">If set to <c>true</c> is cloud save comparrison load.</param>
		public void LoadSocials(BinaryReader binaryreader, int VersionNumberFromLoad, bool IsCloudSaveComparrisonLoad){
			livestats = new BrasaVel.User.LStats.LiveStats ();
			HasSubAccountToRegisterOnServer = false;
			socialpaircontainer.LoadSocials (binaryreader, VersionNumberFromLoad);
			//only do this check and update if this is a normal save load, not a cloud save comparrison load
			if (!IsCloudSaveComparrisonLoad) {
				if (socialpaircontainer.HasAccountToRegisterOnSelvanexServer ()) {
					HasSubAccountToRegisterOnServer = true;
				}
			}
			Achievements.LoadUserAchievements (binaryreader, VersionNumberFromLoad);
		}

		/// <summary>
		/// Loads the v1 friends.
		/// </summary>
		/// <param name="reader">Reader.</param>
		/// <param name="VersionNumberForLoad">Version number for load.</param>
		public void LoadV1Friends(Reader reader, int VersionNumberForLoad){
			connectedPlayers.LoadConnectedPlayers (reader, VersionNumberForLoad);
		}

		/// <summary>
		/// Saves the socials.
		/// </summary>
		/// <param name="writer">Writer.</param>
		public void SaveSocials(Writer writer){
			socialpaircontainer.SaveSocials (writer);
			Achievements.SaveUserAchievements (writer);
		}

		/// <summary>
		/// Saves the socials.
		/// </summary>
		/// <param name="binarywriter">Binarywriter.</param>
		public void SaveSocials(BinaryWriter binarywriter){
			socialpaircontainer.SaveSocials (binarywriter);
			Achievements.SaveUserAchievements (binarywriter);
		}

		/// <summary>
		/// Saves the v1.
		/// </summary>
		/// <param name="writer">Writer.</param>
		public void SaveV1(Writer writer){
			connectedPlayers.SaveConnectedPlayers (writer);
		}

		/// <summary>
		/// Saves the v1.
		/// </summary>
		/// <param name="binarywriter">Binarywriter.</param>
		public void SaveV1(BinaryWriter binarywriter){
			connectedPlayers.SaveConnectedPlayers (binarywriter);
		}

		/// <summary>
		/// Loads the v1.
		/// </summary>
		/// <param name="reader">Reader.</param>
		/// <param name="VersionNumberFromLoad">Version number from load.</param>
		public void LoadV1(Reader reader, int VersionNumberFromLoad){
			// This LoadV1 replaces the friends list, while LoadV1Friends adds into the existing
			// one.
			connectedPlayers = new ConnectedPlayers ();
			connectedPlayers.LoadConnectedPlayers (reader, VersionNumberFromLoad);
		}

		/// <summary>
		/// Loads the v1.
		/// </summary>
		/// <param name="binaryreader">Binaryreader.</param>
		/// <param name="VersionNumberFromLoad">Version number from load.</param>
		public void LoadV1(BinaryReader binaryreader, int VersionNumberFromLoad){
			connectedPlayers = new ConnectedPlayers ();
			connectedPlayers.LoadConnectedPlayers (binaryreader, VersionNumberFromLoad);
		}

		/// <summary>
		/// Saves the v2.
		/// </summary>
		/// <param name="writer">Writer.</param>
		public void SaveV2(Writer writer){
			Partylists.SavePartyLists (writer);
			// The length is written first so the loader knows how many flags follow. The Writer
			// tag "p" must match LoadV2.
			writer.WriteInt ("p", SkippedSignIn.Length);
			for (int x = 0; x < SkippedSignIn.Length; x++) {
				writer.WriteBool ("p", SkippedSignIn [x]);
			}
		}

		/// <summary>
		/// Saves the v2.
		/// </summary>
		/// <param name="binarywriter">Binarywriter.</param>
		public void SaveV2(BinaryWriter binarywriter){
			Partylists.SavePartyLists(binarywriter);
			binarywriter.Write (SkippedSignIn.Length);
			for (int x = 0; x < SkippedSignIn.Length; x++) {
				binarywriter.Write (SkippedSignIn [x]);
			}
		}

		/// <summary>
		/// Loads the v2.
		/// </summary>
		/// <param name="reader">Reader.</param>
		public void LoadV2(Reader reader){
			Partylists.LoadPartyLists (reader);
			int EvalLength = 0;
			reader.ReadInt ("p", ref EvalLength);
			// The loop trusts the stored count. A count above 13 runs past the SkippedSignIn array
			// and throws.
			for (int x = 0; x < EvalLength; x++) {
				reader.ReadBool ("p", ref SkippedSignIn [x]);
			}
		}

		/// <summary>
		/// Loads the v2.
		/// </summary>
		/// <param name="binaryreader">Binaryreader.</param>
		public void LoadV2(BinaryReader binaryreader){
			Partylists.LoadPartyLists (binaryreader);
			int EvalLength = 0;
			EvalLength = binaryreader.ReadInt32 ();
			for (int x = 0; x < EvalLength; x++) {
				SkippedSignIn [x] = binaryreader.ReadBoolean ();
			}
		}

		/// <summary>
		/// Saves the v4.
		/// </summary>
		/// <param name="writer">Writer.</param>
		public void SaveV4(Writer writer){
			connectionswaitingtoBeAdded.SavePendingPlayers (writer);
		}

		/// <summary>
		/// Saves the v4.
		/// </summary>
		/// <param name="binarywriter">Binarywriter.</param>
		public void SaveV4(BinaryWriter binarywriter){
			connectionswaitingtoBeAdded.SavePendingPlayers (binarywriter);
		}

		/// <summary>
		/// Loads the v4.
		/// </summary>
		/// <param name="reader">Reader.</param>
		/// <param name="VersionNumberForLoad">Version number for load.</param>
		public void LoadV4(Reader reader, int VersionNumberForLoad){
			connectionswaitingtoBeAdded.LoadPendingPlayers (reader, VersionNumberForLoad);
		}

		/// <summary>
		/// Loads the v4.
		/// </summary>
		/// <param name="binaryreader">Binaryreader.</param>
		/// <param name="VersionNumberForLoad">Version number for load.</param>
		public void LoadV4(BinaryReader binaryreader, int VersionNumberForLoad){
			connectionswaitingtoBeAdded.LoadPendingPlayers (binaryreader, VersionNumberForLoad);
		}

		/// <summary>
		/// Saves the v5.
		/// </summary>
		/// <param name="writer">Writer.</param>
		public void SaveV5(Writer writer){
			// The order is pending messages, then the social pairs' V5 data, then pix messages.
			// LoadV5 reads them in that order.
			pendingsandablemessages.SavePendingMessagesToSend (writer);
			socialpaircontainer.SaveV5 (writer);
			pixmessages.SavePixMessages (writer);
		}

		/// <summary>
		/// Saves the v5.
		/// </summary>
		/// <param name="binarywriter">Binarywriter.</param>
		public void SaveV5(BinaryWriter binarywriter){
			pendingsandablemessages.SavePendingMessagesToSend (binarywriter);
			socialpaircontainer.SaveV5 (binarywriter);
			pixmessages.SavePixMessages (binarywriter);
		}

		/// <summary>
		/// Loads the v5.
		/// </summary>
		/// <param name="reader">Reader.</param>
		/// <param name="VersionForLoad">Version for load.</param>
		public void LoadV5(Reader reader, int VersionForLoad){
			pendingsandablemessages.LoadPendingMessagesToSend (reader, VersionForLoad);
			socialpaircontainer.LoadV5 (reader);
			pixmessages.LoadPixMessages (reader);
		}

		/// <summary>
		/// Loads the v5.
		/// </summary>
		/// <param name="binaryreader">Binaryreader.</param>
		/// <param name="VersionForLoad">Version for load.</param>
		public void LoadV5(BinaryReader binaryreader, int VersionForLoad){
			pendingsandablemessages.LoadPendingMessagesToSend (binaryreader, VersionForLoad);
			socialpaircontainer.LoadV5 (binaryreader);
			pixmessages.LoadPixMessages (binaryreader);
		}

		/// <summary>
		/// Loads the v6.
		/// </summary>
		/// <param name="reader">Reader.</param>
		public void LoadV6(Reader reader){
			pixmessages.LoadConsumedMessages_UID (reader);
		}

		/// <summary>
		/// Loads the v6.
		/// </summary>
		/// <param name="binaryreader">Binaryreader.</param>
		public void LoadV6(BinaryReader binaryreader){
			pixmessages.LoadConsumedMessages_UID (binaryreader);
		}

		/// <summary>
		/// Saves the v6.
		/// </summary>
		/// <param name="writer">Writer.</param>
		public void SaveV6(Writer writer){
			pixmessages.SaveConsumedMessages_UID (writer);
		}

		/// <summary>
		/// Saves the v6.
		/// </summary>
		/// <param name="binarywriter">Binarywriter.</param>
		public void SaveV6(BinaryWriter binarywriter){
			pixmessages.SaveConsumedMessages_UID (binarywriter);
		}

		/// <summary>
		/// Loads the v7.
		/// </summary>
		/// <param name="reader">Reader.</param>
		/// <param name="VersionNumberForLoad">Version number for load.</param>
		public void LoadV7(Reader reader, int VersionNumberForLoad){
			subaccountdeltion.LoadSubAccountsToDelete (reader, VersionNumberForLoad);
		}

		/// <summary>
		/// Loads the v7.
		/// </summary>
		/// <param name="binaryreader">Binaryreader.</param>
		/// <param name="VersionNumberForLoad">Version number for load.</param>
		public void LoadV7(BinaryReader binaryreader, int VersionNumberForLoad){
			subaccountdeltion.LoadSubAccountsToDelete (binaryreader, VersionNumberForLoad);
		}

		/// <summary>
		/// Saves the v7.
		/// </summary>
		/// <param name="writer">Writer.</param>
		public void SaveV7(Writer writer){
			subaccountdeltion.SaveSubAccountsToDelete (writer);
		}

		/// <summary>
		/// Saves the v7.
		/// </summary>
		/// <param name="binarywriter">Binarywriter.</param>
		public void SaveV7(BinaryWriter binarywriter){
			subaccountdeltion.SaveSubAccountsToDelete (binarywriter);
		}

		/// <summary>
		/// Loads the v9.
		/// </summary>
		/// <param name="reader">Reader.</param>
		public void LoadV9(Reader reader){
			// The list is replaced, not appended to, so loading twice does not duplicate the old
			// IDs.
			OldPixUIDs = new List<string> ();
			int count = 0;
			reader.ReadInt ("x", ref count);
			for (int x = 0; x < count; x++) {
				string uidread = "";
				reader.ReadString ("x", ref uidread);
				OldPixUIDs.Add (uidread);
			}
		}

		/// <summary>
		/// Loads the v9.
		/// </summary>
		/// <param name="binaryreader">Binaryreader.</param>
		public void LoadV9(BinaryReader binaryreader){
			OldPixUIDs = new List<string> ();
			int count = 0;
			count = binaryreader.ReadInt32 ();
			for (int x = 0; x < count; x++) {
				string uidread = "";
				uidread = binaryreader.ReadString ();
				OldPixUIDs.Add (uidread);
			}
		}

		/// <summary>
		/// Saves the v9.
		/// </summary>
		/// <param name="writer">Writer.</param>
		public void SaveV9(Writer writer){
			// This uses Write, while the other blocks use WriteInt and WriteString. LoadV9 reads
			// with ReadInt and ReadString under the tag "x".
			writer.Write ("x", OldPixUIDs.Count);
			for (int x = 0; x < OldPixUIDs.Count; x++) {
				writer.Write ("x", OldPixUIDs [x]);
			}
		}

		/// <summary>
		/// Saves the v9.
		/// </summary>
		/// <param name="binarywriter">Binarywriter.</param>
		public void SaveV9(BinaryWriter binarywriter){
			binarywriter.Write ( OldPixUIDs.Count);
			for (int x = 0; x < OldPixUIDs.Count; x++) {
				binarywriter.Write (OldPixUIDs [x]);
			}
		}

		/// <summary>
		/// Loads the v10.
		/// </summary>
		/// <param name="reader">Reader.</param>
		public void LoadV10(Reader reader){
			userEvents = new BrasaVel.User.U_Events.UserEvents (reader);
		}

		/// <summary>
		/// Loads the v10.
		/// </summary>
		/// <param name="binaryreader">Binaryreader.</param>
		public void LoadV10(BinaryReader binaryreader){
			userEvents = new BrasaVel.User.U_Events.UserEvents (binaryreader);
		}

		/// <summary>
		/// Saves the v10.
		/// </summary>
		/// <param name="writer">Writer.</param>
		public void SaveV10(Writer writer){
			userEvents.SaveUserEvents (writer);
		}

		/// <summary>
		/// Saves the v10.
		/// </summary>
		/// <param name="binarywriter">Binarywriter.</param>
		public void SaveV10(BinaryWriter binarywriter){
			userEvents.SaveUserEvents (binarywriter);
		}

		/// <summary>
		/// Loads the v11.
		/// </summary>
		/// <param name="reader">Reader.</param>
		public void LoadV11(Reader reader){
			// The array is reset to 24 entries, then filled up to the stored count. A count of 0
			// leaves every flag false, and a count above 24 throws.
			HasTriedToSignInAtLeastOne = new bool[24];
			int totaleval = 0;
			reader.ReadInt ("f", ref totaleval);
			for (int x = 0; x < totaleval; x++) {
				reader.ReadBool ("f", ref HasTriedToSignInAtLeastOne [x]);
			}
		}

		/// <summary>
		/// Loads the v11.
		/// </summary>
		/// <param name="binaryreader">Binaryreader.</param>
		public void LoadV11(BinaryReader binaryreader){
			HasTriedToSignInAtLeastOne = new bool[24];
			int totaleval = 0;
			totaleval = binaryreader.ReadInt32 ();
			for (int x = 0; x < totaleval; x++) {
				HasTriedToSignInAtLeastOne [x] = binaryreader.ReadBoolean ();
			}
		}

		/// <summary>
		/// Saves the v11.
		/// </summary>
		/// <param name="writer">Writer.</param>
		public void SaveV11(Writer writer){
			writer.WriteInt ("f", HasTriedToSignInAtLeastOne.Length);
			for (int x = 0; x < HasTriedToSignInAtLeastOne.Length; x++) {
				writer.WriteBool ("f", HasTriedToSignInAtLeastOne [x]);
			}
		}

		/// <summary>
		/// Saves the v11.
		/// </summary>
		/// <param name="binarywriter">Binarywriter.</param>
		public void SaveV11(BinaryWriter binarywriter){
			binarywriter.Write (HasTriedToSignInAtLeastOne.Length);
			for (int x = 0; x < HasTriedToSignInAtLeastOne.Length; x++) {
				binarywriter.Write (HasTriedToSignInAtLeastOne [x]);
			}
		}

		/// <summary>
		/// Loads the v12.
		/// </summary>
		/// <param name="reader">Reader.</param>
		public void LoadV12(Reader reader){
			// Same layout as V11: a length, then that many flags under the tag "f", with the array
			// reset to 24 entries first.
			DoNotTryToResignInToThis = new bool[24];
			int totaleval = 0;
			reader.ReadInt ("f", ref totaleval);
			for (int x = 0; x < totaleval; x++) {
				reader.ReadBool ("f", ref DoNotTryToResignInToThis [x]);
			}
		}

		/// <summary>
		/// Loads the v12.
		/// </summary>
		/// <param name="binaryreader">Binaryreader.</param>
		public void LoadV12(BinaryReader binaryreader){
			DoNotTryToResignInToThis = new bool[24];
			int totaleval = 0;
			totaleval = binaryreader.ReadInt32 ();
			for (int x = 0; x < totaleval; x++) {
				DoNotTryToResignInToThis [x] = binaryreader.ReadBoolean ();
			}
		}

		/// <summary>
		/// Saves the v12.
		/// </summary>
		/// <param name="writer">Writer.</param>
		public void SaveV12(Writer writer){
			writer.WriteInt ("f", DoNotTryToResignInToThis.Length);
			for (int x = 0; x < DoNotTryToResignInToThis.Length; x++) {
				writer.WriteBool ("f", DoNotTryToResignInToThis [x]);
			}
		}

		/// <summary>
		/// Saves the v12.
		/// </summary>
		/// <param name="binarywriter">Binarywriter.</param>
		public void SaveV12(BinaryWriter binarywriter){
			binarywriter.Write (DoNotTryToResignInToThis.Length);
			for (int x = 0; x < DoNotTryToResignInToThis.Length; x++) {
				binarywriter.Write (DoNotTryToResignInToThis [x]);
			}
		}
	}
}
