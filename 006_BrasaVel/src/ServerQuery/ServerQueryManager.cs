/*
 * Puts social, party, leaderboard and account calls to the game server in order so that only one
 * is in flight at a time. Each entry method first tests IsRunningServerRequest. When idle, it
 * records the request kind in currentrequest, raises the flag and hands the work to a helper. When
 * busy, it stores the request in a list, a flag or the party manager's queue, sets
 * IsWaitingToRunAnotherQuery and usually skips duplicates. UpdateServerQuerys must be called
 * repeatedly with the user. It polls the helper for the running kind until that helper reports
 * done, then releases the gate and replays one queued entry in a fixed priority order. All state
 * is static, so every caller shares the same gate and queues.
 */
using System;
using System.Collections.Generic;
using BrasaVel.AccountConflict;
using Microsoft.Xna.Framework;
using Spring.Data.Social;
using Spring.Comms;
using BrasaVel.ServerQuery.Events;
using BrasaVel.ServerQuery.userNames;
using BrasaVel.ServerQuery.Leaderboard;
using BrasaVel.User.PixBox;
using BrasaVel.ServerQuery.PixBoxStuff;
using BrasaVel.ServerQuery.SubAccounts;
using BrasaVel.ServerQuery.SubAccountDelete;
using BrasaVel.ServerQuery.DeletionRequests;
using BrasaVel.ServerQuery.Friend;
using BrasaVel.ServerQuery.Party;
using BrasaVel.User;
using BrasaVel.ServerQuery.SubAccount_GetExisiting;
using BrasaVel.Friends;

namespace BrasaVel.ServerQuery
{
	public class ServerQueryManager
	{
		/// <summary>
		/// The single busy gate. It is true from the moment a request is handed to its helper until
		/// UpdateServerQuerys sees that helper report completion, and every entry method tests it
		/// first.
		/// </summary>
		internal static bool IsRunningServerRequest = false;
		/// <summary>
		/// Selects which helper UpdateServerQuerys polls while the gate is set, and is None when
		/// idle. Several duplicate checks also compare against it to drop a repeat of the running
		/// request.
		/// </summary>
		static CurrentServerRequestType currentrequest = CurrentServerRequestType.None;

		/// <summary>
		/// Created lazily by the first method that needs an instance call; other calls use static
		/// members of the same type.
		/// </summary>
		static SocialSereverQueries socialquery;
		/// <summary>
		/// Arguments of the running player-data deletion. New delete calls are compared against it,
		/// and the deletion poll receives it.
		/// </summary>
		static DeleteRequest currentdeleterequest;
		/// <summary>
		/// Social pair of the running friend lookup, so a repeat with the same type and UID while
		/// it runs is dropped.
		/// </summary>
		static SocialPair PendingFriend;
		/// <summary>
		/// Name and PIX ID of the last display-name call. A queued call overwrites it, so only the
		/// newest name is ever replayed.
		/// </summary>
		static PlayerDisplayName playerdisplayname;
		/// <summary>
		/// A new instance is created for each own-friend-code request, and the poll in
		/// UpdateServerQuerys reads that instance.
		/// </summary>
		static GetOwnFriendCodeManager getfriendcode;
		static bool WaitingToGetLatestEvents;


		#region SubAccounts
		/// <summary>
		/// Type of the sub-account registration last started; SIZE_OF_ENUM means none yet. It is
		/// only compared while the current request is a registration.
		/// </summary>
		static SocialType SubAccountBeingRegistered = SocialType.SIZE_OF_ENUM;
		/// <summary>
		/// Registrations waiting for the gate, at most one per social type.
		/// </summary>
		static List<SubAccountWaitingToRegister> SubAccountsBeingRegistered = new List<SubAccountWaitingToRegister>();
		
		/// <summary>
		/// Existing-account lookups waiting for the gate, at most one per social type.
		/// </summary>
		static List<GetExisitingSubAccountInfo> SubAccountsWaitingToBeRetrieved = new List<GetExisitingSubAccountInfo>();
		/// <summary>
		/// Social type of the running existing-account lookup. It is reset to SIZE_OF_ENUM when the
		/// lookup completes, so it stops matching new calls.
		/// </summary>
		static SocialType LastSubAccountSocialtypeRequested = SocialType.SIZE_OF_ENUM;
		#endregion

		#region AccountConflic
		/// <summary>
		/// Friend codes waiting for the gate; each code string appears at most once.
		/// </summary>
		static List<string> FriendCodesRequested = new List<string>();
		/// <summary>
		/// Ghost conflicts waiting for the gate. The queuing logic in TryToResolve_GhostConflict
		/// keeps this list at zero or one entry.
		/// </summary>
		static List<ConflictInfo> GhostConflicts = new List<ConflictInfo>();

		/// <summary>
		/// Player-data deletions that arrived while busy, deduplicated against each other and
		/// against the running deletion.
		/// </summary>
		static List<DeleteRequest> PendingDeleteUserRequests = new List<DeleteRequest>();
		#endregion

		#region bools set to true
		/// <summary>
		/// Set whenever something is queued. UpdateServerQuerys clears it only when its replay
		/// chain finds nothing left to run.
		/// </summary>
		internal static bool IsWaitingToRunAnotherQuery = false;
		static bool WaitingToGetPixBoxMessages = false;
		static bool WaitingToSetUserDisplayName = false;
		static bool WaitingToSubmitEventScore = false;
		static bool WaitingToGetScoresFromServer = false;
		
		static bool WaitingToGetOwnFriendCode = false;
		#endregion

		/// <summary>
		/// Friends whose names wait for the gate; a friend whose ASTROPIX UID is already listed is
		/// not added again.
		/// </summary>
		static List<ConnectedPlayer> friendsWaitingForNames = new List<ConnectedPlayer>();
	
		/// <summary>
		/// Sub-account deletions waiting for the gate or for a server connection, matched by social
		/// type and UID.
		/// </summary>
		static List<SocialPair> socialPairsWaitingForDelete = new List<SocialPair>();
		static bool WaitingToGetOwnDisplayName = false;


		/// <summary>
		/// Holds the party requests' own queues and polls; this class only tracks whether one of
		/// them is the running request.
		/// </summary>
		static PartyManager partyrequestmanager = new PartyManager();

		/// <summary>
		/// Party type of the running party-list fetch, used to drop a repeat of the same type;
		/// SIZE_OF_ENUM before the first fetch.
		/// </summary>
		static PartyType ExpectedPartyFromServer = PartyType.SIZE_OF_ENUM;
		/// <summary>
		/// Party-list fetches waiting for the gate, in arrival order and not deduplicated among
		/// themselves.
		/// </summary>
		static List<GetPartyRequest> partiesrequested = new List<GetPartyRequest>();
		static bool WaitingToGetFriendList = false;

		#region Leaderboard stuff
		/// <summary>
		/// Created by the first leaderboard query that has to wait. It is therefore non-null
		/// whenever WaitingToGetScoresFromServer is true, which the replay chain relies on.
		/// </summary>
		static PendingScoreQueryHolder pendinggetscores;
		#endregion
		#region bool status checks

		public static bool GetIsRunningServerRequest()
		{
			return IsRunningServerRequest;
		}
		/// <summary>
		/// Setting the gate does not touch currentrequest. Clearing it from outside makes
		/// UpdateServerQuerys skip the poll for the running kind and start the next queued request.
		/// </summary>
		public static void SetIsRunningServerRequest(bool SetTrue)
		{
			IsRunningServerRequest = SetTrue;
		}

		#endregion

		#region Server Queries

		/// <summary>
		/// Starts the name change or, when busy, stores the arguments for a later replay. Queuing
		/// again replaces the stored name rather than adding a second entry, even while a name
		/// change is already running.
		/// </summary>
		public static void TryToUpdateDisplayName(string NewName, string PIXID)
		{
			if (IsRunningServerRequest == false)
			{
				WaitingToSetUserDisplayName = false;
				playerdisplayname = new PlayerDisplayName(NewName, PIXID);
				IsRunningServerRequest = true;
				currentrequest = CurrentServerRequestType.SettingDisplayName;
				SetDisplayName.DoDisplayNameRequest(playerdisplayname);
				return;
			}
			else
			{
				WaitingToSetUserDisplayName = true;
				playerdisplayname = new PlayerDisplayName(NewName, PIXID);
				IsWaitingToRunAnotherQuery = true;
			}
		}


		public static void GetFriendsList(UserData user)
		{
			if (IsRunningServerRequest == false)
			{
				bool success = false;
				SocialPair socialpair = user.GetThisSocialPair(SocialType.ASTROPIX, out success);
				// Without an ASTROPIX account nothing is sent and the method returns quietly; the
				// waiting flag is cleared either way, so the queue goes on.
				WaitingToGetFriendList = false;
				if (success)//If there is an astropix account in the user
				{
					currentrequest = CurrentServerRequestType.GettingFriendsList;
					SocialSereverQueries.GetFriendList(socialpair.UID);
					IsRunningServerRequest = true;
				}
			}
			else
			{
				// Only a flag is kept; the replay in UpdateServerQuerys uses the user passed to
				// that call, not this argument.
				WaitingToGetFriendList = true;
				IsWaitingToRunAnotherQuery = true;
			}
		}
		/// <summary>
		/// Needs both an idle gate and a live server connection; otherwise it only raises its flag.
		/// During replay, a disconnected client re-raises the flag on every update, so queued
		/// entries further down the chain wait until the connection returns.
		/// </summary>
		public static void TryTGetLatestEventsFromServer(UserData user)
		{
			if (IsRunningServerRequest == false && SpringCommManager.Singleton.ConnectedToServer)
			{
				WaitingToGetLatestEvents = false;
				IsRunningServerRequest = true;
				currentrequest = CurrentServerRequestType.GettingEvents;
				GetEventsManager.DoTryToGetEvents(user.userEvents.LastEventIndexGet);
			}
			else
			{
				IsWaitingToRunAnotherQuery = true;
				WaitingToGetLatestEvents = true;
			}
		}


		/// <summary>
		/// This adds any new scores to submit to the current list of score to submit. Compares if any already exsist on the list to avoid duplication
		/// </summary>
		/// <param name="scoresToSubmit"></param>
		/// <param name="user"></param>
		public static void SubmitEventScores(List<EventScoreInfo> ScoresToSubmit, UserData user)
		{
			EventScoreHandler.CheckScoresToSubmit(ScoresToSubmit, IsRunningServerRequest && currentrequest == CurrentServerRequestType.SubmittingEventScore);//when setting the event score, we do not want to remove this score, since it's still being deleting

			//If we have any scores to submit, let's submit them
			if (EventScoreHandler.ScoresToSubmit.Count > 0)
			{
				// Reached only when scores are left to send; if the check leaves the list empty,
				// nothing starts and no flag is set.
				if (IsRunningServerRequest == false)
				{
					IsRunningServerRequest = true;
					WaitingToSubmitEventScore = false;
					currentrequest = CurrentServerRequestType.SubmittingEventScore;
					EventScoreHandler.SubmitScoresNow(user);
				}
				else//Already submitting event score, add the score to the list of scores to submit
				{
					IsWaitingToRunAnotherQuery = true;
					WaitingToSubmitEventScore = true;
				}
			}
		}
		
		/// <summary>
		/// Fetches leaderboard scores for the given PIX or clan IDs. When busy, each call is
		/// appended to the holder without a duplicate check, and UpdateServerQuerys replays them
		/// one per free update.
		/// </summary>
		internal static void GetScoreFromLeaderBoard(string LeaderBoardUID, List<string> PixID_OrClanID, bool IsGettingByPixID, int GetThisManyBelowAndAbove, int ForceGetThisRank = -1)
		{
			if (IsRunningServerRequest == false)
			{
				IsRunningServerRequest = true;
				WaitingToGetScoresFromServer = false;
				currentrequest = CurrentServerRequestType.GettingScoresFromServer;
				// The single count is passed as both the number below and the number above; for
				// example, 5 asks for 5 below and 5 above.
				EventScoreHandler.GetScoreNow(LeaderBoardUID, PixID_OrClanID, IsGettingByPixID, GetThisManyBelowAndAbove, GetThisManyBelowAndAbove, ForceGetThisRank);
			}
			else
			{
				if (pendinggetscores == null)
					pendinggetscores = new PendingScoreQueryHolder();

				pendinggetscores.AddThis(LeaderBoardUID, PixID_OrClanID, IsGettingByPixID, GetThisManyBelowAndAbove, ForceGetThisRank);
				IsWaitingToRunAnotherQuery = true;
				WaitingToGetScoresFromServer = true;
			}

		}

		//Send other player a message
		public static void TryToSendMessageToOtherPlayer(SendableMessage messagetosend)
		{
			// Has no queued path: while another request runs, the call returns without sending or
			// storing the message, and the caller gets no result.
			if (IsRunningServerRequest == false)
			{
				IsRunningServerRequest = true;
				currentrequest = CurrentServerRequestType.SendingMessageToOtherUser;
				SendMessageUpdater.DoSendMessageToOtherUser(messagetosend);
			}
		}




		/// <summary>
		/// Returns true when the request started or the friend was queued, and false when a friend
		/// with the same ASTROPIX UID is already waiting. A friend with no ASTROPIX pair skips the
		/// check and is always queued.
		/// </summary>
		public static bool GetDisplayNames(ConnectedPlayer friend)
		{
			if (!IsRunningServerRequest)
			{
				if (socialquery == null)
					socialquery = new SocialSereverQueries();
				IsRunningServerRequest = true;
				currentrequest = CurrentServerRequestType.GettingFriendDisplayNames;
				socialquery.GetDisplayName(friend);
				return true;
			}
			else
			{
				bool hasthissocialtype = false;
				bool hasAstropix = false;
				SocialPair thefriend = friend.socialdata.GetThisSocialPair(SocialType.ASTROPIX, out hasthissocialtype);
				if (hasthissocialtype)
				{
					for (int i = 0; i < friendsWaitingForNames.Count; i++)
					{
						bool hasthissocialtype2 = false;
						SocialPair checkingfriend = friendsWaitingForNames[i].socialdata.GetThisSocialPair(SocialType.ASTROPIX, out hasthissocialtype2);
						if (hasthissocialtype2 && checkingfriend.UID == thefriend.UID)
							hasAstropix = true;
					}
				}

				if (!hasAstropix)
				{
					IsWaitingToRunAnotherQuery = true;
					friendsWaitingForNames.Add(friend);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Gets the players display name, ie Astropix, by passing in the user data with the social profile already in there
		/// </summary>
		/// <param name="user"></param>
		public static void GetPlayerDisplayName(UserData user)
		{
			if (IsRunningServerRequest == false)
			{
				IsRunningServerRequest = true;
				currentrequest = CurrentServerRequestType.GettingOwnDisplayName;
				WaitingToGetOwnDisplayName = false;

				//Searches for a astropix UID int the userdata, if it's not there then we don't need to dot the server call
				bool havepixon = false;
				SocialPair astropix = user.GetThisSocialPair(SocialType.ASTROPIX, out havepixon);
				if (havepixon)
					GetOwnDisplayName.DoGetOwnDisplayNameRequest(astropix.UID);
				else
				{
					// With no ASTROPIX pair the gate is released at once, so nothing is polled and
					// the already cleared waiting flag stays off.
					IsRunningServerRequest = false;
					currentrequest = CurrentServerRequestType.None;
				}
			}
			else
			{
				// A repeat while the same lookup runs is ignored rather than queued.
				if (currentrequest != CurrentServerRequestType.GettingOwnDisplayName)
				{
					IsWaitingToRunAnotherQuery = true;
					WaitingToGetOwnDisplayName = true;
				}
			}
		}



		public static void GetOwnFriendCode(UserData user, bool forConflictRefresh = false)
		{
			if (IsRunningServerRequest == false)
			{
				WaitingToGetOwnFriendCode = false;
				IsRunningServerRequest = true;
				getfriendcode = new GetOwnFriendCodeManager();
				getfriendcode.GetOwnFriendCode(user, forConflictRefresh);
				currentrequest = CurrentServerRequestType.GettingOwnFriendCode;
			}
			else
			{
				// Ignored while the same lookup runs. The waiting flag keeps no arguments, so the
				// replay calls this again with forConflictRefresh left at its default of false.
				if (currentrequest != CurrentServerRequestType.GettingOwnFriendCode)
				{
					IsWaitingToRunAnotherQuery = true;
					WaitingToGetOwnFriendCode = true;
				}
			}
		}


		#region Conflict Resolving
		/// <summary>
		/// This resolves a Ghost conflict.
		/// </summary>
		/// <param name="LocalPixID"></param>
		/// <param name="ServerReturnedPixIDWeWillSwitchTo"></param>
		public static bool TryToResolve_GhostConflict(string LocalPixID, string ServerReturnedPixIDWeWillSwitchTo, string CurrentFriendCode)
		{
			// Needs an idle gate and a connected session; the shared retry counter is reset before
			// each fresh attempt.
			if (IsRunningServerRequest == false && SpringCommManager.Singleton.IsSessionConnected)
			{
				if (socialquery == null)
					socialquery = new SocialSereverQueries();
				IsRunningServerRequest = true;
				AccountConflictStatus.GhostRetryCounter = 0;
				currentrequest = CurrentServerRequestType.ResolvingConflict_WithGhostAccount;
				socialquery.ServerCallDoGhostAccount(LocalPixID, ServerReturnedPixIDWeWillSwitchTo, CurrentFriendCode);
				return true;
			}
			else
			{
				// Keeps at most one conflict, and only LocalPixID and the target PixID are
				// compared. With A queued, a call for B finds 0 of 1 entries matching, so the list
				// is replaced and becomes B alone. A second call for B then finds 1 of 1 matching
				// and returns false without adding.
				bool alreadyqueued = false;
				if (GhostConflicts.Count > 0)
				{
					int howmatchfound = 0;
					for (int i = 0; i < GhostConflicts.Count; i++)
					{
						if (GhostConflicts[i].LocalPixID == LocalPixID && GhostConflicts[i].ServerReturnedPixIDWeWillSwitchTo == ServerReturnedPixIDWeWillSwitchTo)
						{
							howmatchfound++;
							alreadyqueued = true;
						}
					}
					if (howmatchfound < GhostConflicts.Count)
						alreadyqueued = false;

					if (!alreadyqueued)
					{
						GhostConflicts = new List<ConflictInfo>();
					}

				}
				IsWaitingToRunAnotherQuery = true;

				if (!alreadyqueued)
				{
					GhostConflicts.Add(new ConflictInfo(LocalPixID, ServerReturnedPixIDWeWillSwitchTo, CurrentFriendCode));
					return true;
				}
			}

			return false;
		}
		#endregion

		// we check if messages are waiting for you and bring them down from the server if they are
		public static bool TryToGetPixBoxMssages(string pixID, List<string> ConsumedMessageID_ForDeletion)
		{
			if (IsRunningServerRequest == false)
			{
				WaitingToGetPixBoxMessages = false;
				if (socialquery == null)
					socialquery = new SocialSereverQueries();


				// Only the first 10 consumed IDs go with this request; for example, 25 IDs send
				// only indexes 0 to 9. The caller's list is not changed here.
				List<string> MessagesToForceDelete = new List<string>();
				for (int i = 0, j = Math.Min(10, ConsumedMessageID_ForDeletion.Count); i < j; i++)
				{
					MessagesToForceDelete.Add(ConsumedMessageID_ForDeletion[i]);
				}
				currentrequest = CurrentServerRequestType.GettingMessagesFroPixBox;
				IsRunningServerRequest = true;
				socialquery.TryToGetPixBoxMessages(pixID, MessagesToForceDelete);
				return true;
			}
			else
			{
				// A repeat while messages are being fetched is dropped, not queued.
				if (currentrequest != CurrentServerRequestType.GettingMessagesFroPixBox)
				{
					IsWaitingToRunAnotherQuery = true;
					WaitingToGetPixBoxMessages = true;
				}
			}

			return false;
		}





		#region ServerGetsFreindInfo


		/// <summary>
		/// The ghost-conflict case in UpdateServerQuerys watches the first flag to release the gate
		/// and re-add the ASTROPIX pair.
		/// </summary>
		public static void AccountResolved()
		{
			AccountConflictStatus.AccountWasResolvedSuccesfully = true;
			AccountConflictStatus.AccountNeedsToRefreshData = true;
		}

		/// <summary>
		/// Give the socialpair we wish to get the friendinfo from
		/// </summary>
		/// <param name="socialpair"></param>
		/// <param name="IsForFriendRequest"></param>
		public static bool GetFreindDataFromServer(SocialPair socialpair, bool IsForFriendRequest)
		{

			// Returns true when the lookup started or was queued. It returns false for a
			// duplicate, by social type and UID, of the running lookup or of an already queued
			// one.
			if (IsRunningServerRequest == false)
			{
				currentrequest = CurrentServerRequestType.GettingFreindSelvanexUID;
				FriendPendingPixonas.DoRequestForFriendSelvanexID(socialpair, IsForFriendRequest);
				PendingFriend = socialpair;
				IsRunningServerRequest = true;
				return true;
			}
			else
			{
				bool isjustwaiting = true;
				if (currentrequest == CurrentServerRequestType.GettingFreindSelvanexUID)
				{
					if (PendingFriend.GetThisSocialtype() == socialpair.GetThisSocialtype() && PendingFriend.UID == socialpair.UID)
						isjustwaiting = false;
				}
				if (isjustwaiting)
				{
					for (int i = 0; i < FriendPendingPixonas.socialsWaitingForServer.Count; i++)
						if (FriendPendingPixonas.socialsWaitingForServer[i].socialpair.UID == socialpair.UID && socialpair.GetThisSocialtype() == FriendPendingPixonas.socialsWaitingForServer[i].socialpair.GetThisSocialtype())
							isjustwaiting = false;
				}

				if (isjustwaiting)
				{
					IsWaitingToRunAnotherQuery = true;
					// The queued entry is a fresh pair built from the type, UID and display name;
					// the caller's pair object is not stored.
					FriendPendingPixonas.socialsWaitingForServer.Add(new AddNewFriendRequest(new SocialPair(socialpair.GetThisSocialtype(), socialpair.UID, socialpair.GetDisplayName(), ""), IsForFriendRequest));
					return true;
				}


			}
			return false;

		}
		#endregion

		/// <summary>
		/// We get another account, ie the user has a ,say SKP account, he wishes to get the connected ASTROPIX account
		/// </summary>
		/// <param name="socialtypeRequested"></param>
		/// <param name="MySelvanexID"></param>
		public static bool TryToGetExistingAccount(SocialType socialtypeRequested, string MySelvanexID)
		{

			// An empty SelvanexUID does nothing. Every path returns false, so callers cannot tell a
			// started request from a queued one.
			if (MySelvanexID.Length > 0)
			{

				if (!IsRunningServerRequest)
				{
					if (socialquery == null)
						socialquery = new SocialSereverQueries();
					IsRunningServerRequest = true;
					currentrequest = CurrentServerRequestType.GettingExistingSocialInfo;
					LastSubAccountSocialtypeRequested = socialtypeRequested;
					socialquery.GetExisitingAccountFromServer(MySelvanexID, socialtypeRequested);
					// The only path that reports true; queuing or dropping a duplicate falls
					// through to the false below.
					return true;

				}
				else
				{//For some reason we already just tried to do this server call, so we don't want to do it again
					// Dropped when the same social type is already queued or is the one being
					// fetched; the SelvanexID is not compared.
					bool isjustwaiting = true;

					for (int i = 0; i < SubAccountsWaitingToBeRetrieved.Count; i++)
						if (SubAccountsWaitingToBeRetrieved[i].getthissubaccount == socialtypeRequested)
							isjustwaiting = false;

					if (currentrequest == CurrentServerRequestType.GettingExistingSocialInfo)
						if (LastSubAccountSocialtypeRequested == socialtypeRequested)
							isjustwaiting = false;

					if (isjustwaiting)
					{
						IsWaitingToRunAnotherQuery = true;
						SubAccountsWaitingToBeRetrieved.Add(new GetExisitingSubAccountInfo(MySelvanexID, socialtypeRequested));
					}

				}
			}
			return false;

		}



		public static bool GetPartyFromServer(PartyType partytype, UserData user, string clanID)
		{

			// Rejects any non-clan party request that has no party ID. A request for the game's
			// own clan type may pass with an empty ID.
			if (partytype != PartyTypes.SocialTypeToParty(SocialManagerMain.ThisGameSocial) && string.IsNullOrEmpty(clanID)) // are we looking for a player by partytype and where is the partyid?
			{
				return false;
			}

			if (IsRunningServerRequest == false)
			{
				// Returns true even when the user has no ASTROPIX pair and nothing is sent.
				// ExpectedPartyFromServer is still updated, and the replay chain removes such an
				// entry without any request having run.
				ExpectedPartyFromServer = partytype;
				bool userpixISfound = false;
				SocialPair pix = user.GetThisSocialPair(SocialType.ASTROPIX, out userpixISfound);
				if (userpixISfound) // if the player is found.
				{
					SocialSereverQueries.GetPartyFromServer(partytype, pix.UID, clanID);
					IsRunningServerRequest = true;
					currentrequest = CurrentServerRequestType.GettingPartyList; 
				}
				return true;
			}
			else
			{
				bool isjustwaiting = true;
				// Only a running fetch of the same party type counts as a duplicate, whatever its
				// clanID. For example, while type X loads, another X request returns false and is
				// not kept, while a type Y request is queued.
				if ((currentrequest == CurrentServerRequestType.GettingPartyList)
					&& (ExpectedPartyFromServer == partytype)
				)
				{
					isjustwaiting = false;
				}

				if (isjustwaiting)
				{
					GetPartyRequest request = new GetPartyRequest( partytype, clanID);
					partiesrequested.Add(request);
					IsWaitingToRunAnotherQuery = true;
					return true;
				}

			}
			return false;

		}




		/// <summary>
		/// Idle calls return true even without an ASTROPIX pair, in which case nothing is sent.
		/// When busy, the party manager's own queue decides whether the request is accepted. The
		/// party methods below follow the same pattern.
		/// </summary>
		public static bool CreateParty(UserData user, PartyType type, string partyName)
		{
			if (IsRunningServerRequest == false)
			{
				bool userpixISfound = false;
				SocialPair pix = user.GetThisSocialPair(SocialType.ASTROPIX, out userpixISfound);
				if (userpixISfound)
				{
					partyrequestmanager.CreateParty(user, type, partyName);
					IsRunningServerRequest = true;
					currentrequest = CurrentServerRequestType.CreateParty;
				}
				return true;
			}
			else
			{
				// The return value of the manager's queue call is the whole answer here; a
				// rejected request is not stored anywhere else.
				bool added = partyrequestmanager.AddCreatePartyRequestToQueue(type, partyName);
				if (added)
				{
					IsWaitingToRunAnotherQuery = true;
					return true;
				}
			}
			return false;
		}

		public static bool FindPartyById(UserData user, PartyType type, string partyId)
		{
			if (IsRunningServerRequest == false)
			{
				bool userpixISfound = false;
				SocialPair pix = user.GetThisSocialPair(SocialType.ASTROPIX, out userpixISfound);
				if (userpixISfound)
				{
					partyrequestmanager.FindPartyById(user, type, partyId);
					IsRunningServerRequest = true;
					currentrequest = CurrentServerRequestType.FindPartyById;
				}
				return true;
			}
			else
			{
				bool added = partyrequestmanager.AddFindPartyByIdToQueue(type, partyId);
				if (added)
				{
					IsWaitingToRunAnotherQuery = true;
					return true;
				}
			}
			return false;
		}


		public static bool JoinParty(UserData user, PartyType type, string partyId)
		{
			if (IsRunningServerRequest == false)
			{
				bool userpixISfound = false;
				SocialPair pix = user.GetThisSocialPair(SocialType.ASTROPIX, out userpixISfound);
				if (userpixISfound)
				{
					partyrequestmanager.JoinParty(user, type, partyId);
					IsRunningServerRequest = true;
					currentrequest = CurrentServerRequestType.JoinParty;
				}
				return true;
			}
			else
			{
				bool added = partyrequestmanager.AddJoinPartyToQueue(type, partyId);
				if (added)
				{
					IsWaitingToRunAnotherQuery = true;
					return true;
				}
			}
			return false;
		}

		public static bool GetUserParty(UserData user, PartyType type)
		{
			if (IsRunningServerRequest == false)
			{
				bool userpixISfound = false;
				SocialPair pix = user.GetThisSocialPair(SocialType.ASTROPIX, out userpixISfound);
				if (userpixISfound)
				{
					partyrequestmanager.GetParty(user, type);
					IsRunningServerRequest = true;
					currentrequest = CurrentServerRequestType.GetParty;
				}
				return true;
			}
			else
			{
				bool added = partyrequestmanager.AddGetPartyToQueue(type);
				if (added)
				{
					IsWaitingToRunAnotherQuery = true;
					return true;
				}
			}
			return false;
		}

		public static bool ExitParty(UserData user, PartyType type, string partyId)
		{
			if (IsRunningServerRequest == false)
			{
				bool userpixISfound = false;
				SocialPair pix = user.GetThisSocialPair(SocialType.ASTROPIX, out userpixISfound);
				if (userpixISfound)
				{
					partyrequestmanager.ExitParty(user, type, partyId);
					IsRunningServerRequest = true;
					currentrequest = CurrentServerRequestType.ExitParty;
				}
				return true;
			}
			else
			{
				bool added = partyrequestmanager.AddExitPartyToQueue(type, partyId);
				if (added)
				{
					IsWaitingToRunAnotherQuery = true;
					return true;
				}
			}
			return false;
		}

		public static bool KickUserFromParty(UserData user, PartyType type, string partyId, string clanMemberId)
		{
			if (IsRunningServerRequest == false)
			{
				bool userpixISfound = false;
				SocialPair pix = user.GetThisSocialPair(SocialType.ASTROPIX, out userpixISfound);
				if (userpixISfound)
				{
					// The caller's own ASTROPIX UID is passed along with the member to kick. The
					// queued form stores neither the user nor that UID, so the replay looks them
					// up again.
					partyrequestmanager.KickUserFromParty(user, type, partyId, clanMemberId, pix.UID);
					IsRunningServerRequest = true;
					currentrequest = CurrentServerRequestType.KickPartyUser;
				}
				return true;
			}
			else
			{
				bool added = partyrequestmanager.AddKickUserFromPartyToQueue(type, partyId, clanMemberId);
				if (added)
				{
					IsWaitingToRunAnotherQuery = true;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Runs under the PromotePartyUser kind, which UpdateServerQuerys polls through
		/// UpdateUpdateUserRole; memberLimit travels with the role in both the direct and queued
		/// forms.
		/// </summary>
		public static bool UpdatePartyUserRole(UserData user, PartyType type, string partyId, string clanMemberId, PartyUserRole role, int memberLimit)
		{
			if (IsRunningServerRequest == false)
			{
				bool userpixISfound = false;
				SocialPair pix = user.GetThisSocialPair(SocialType.ASTROPIX, out userpixISfound);
				if (userpixISfound)
				{
					partyrequestmanager.UpdateUserRole(user, type, partyId, clanMemberId, pix.UID, role, memberLimit);
					IsRunningServerRequest = true;
					currentrequest = CurrentServerRequestType.PromotePartyUser;
				}
				return true;
			}
			else
			{
				bool added = partyrequestmanager.AddUpdateUserRoleToQueue(type, partyId, clanMemberId, role, memberLimit);
				if (added)
				{
					IsWaitingToRunAnotherQuery = true;
					return true;
				}
			}
			return false;
		}

		public static bool ChangePartyName(UserData user, PartyType type, string partyId, string newName)
		{
			if (IsRunningServerRequest == false)
			{
				bool userpixISfound = false;
				SocialPair pix = user.GetThisSocialPair(SocialType.ASTROPIX, out userpixISfound);
				if (userpixISfound)
				{
					// Unlike the other party calls, this passes no UserData to the party manager,
					// only the caller's ASTROPIX UID.
					partyrequestmanager.ChangePartyName(type, partyId, newName, pix.UID);
					IsRunningServerRequest = true;
					currentrequest = CurrentServerRequestType.ChangePartyName;
				}
				return true;
			}
			else
			{
				bool added = partyrequestmanager.AddChangePartyNameRequestToQueue(type, partyId, newName);
				if (added)
				{
					IsWaitingToRunAnotherQuery = true;
					return true;
				}
			}
			return false;
		}


		/// <summary>
		/// Waits in the queue while another request runs or there is no connection; the user's list
		/// of sub-accounts to delete hands each one here.
		/// </summary>
		internal static bool DeleteSpecificSubAccountFromServer(SocialType socialtype, string SubAccountUIDToDelete, UserData user)
		{
			if (!IsRunningServerRequest && SpringCommManager.Singleton.ConnectedToServer)
			{
				IsRunningServerRequest = true;
				currentrequest = CurrentServerRequestType.DeletingSubAccount;
				SubAccountDeleteManager.DoDeleteSubAccount(SubAccountUIDToDelete, socialtype, user);
				return true;
			}
			else
			{
				bool justwaiting = true;

				// A pair already waiting with the same type and UID makes this return false.
				// During replay, the head entry matches itself, so while disconnected it stays at
				// the front and is retried on each update.
				for (int i = 0; i < socialPairsWaitingForDelete.Count; i++)
				{
					if (socialPairsWaitingForDelete[i].GetThisSocialtype() == socialtype && SubAccountUIDToDelete == socialPairsWaitingForDelete[i].UID)
						justwaiting = false;
				}

				if (justwaiting)
				{
					IsWaitingToRunAnotherQuery = true;
					socialPairsWaitingForDelete.Add(new SocialPair(socialtype, SubAccountUIDToDelete, "", ""));
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Starts a player-data deletion or queues it. DoTheseMatch is used to skip a request equal
		/// to the running deletion or to one already queued.
		/// </summary>
		static bool DeleteUserData(TypeOfDeletion _typeOfDelete, string _PixID, string _SubAccountID)
		{
			if (!IsRunningServerRequest)
			{
				currentrequest = CurrentServerRequestType.DeletingPlayerData;
				IsRunningServerRequest = true;
				// Kept so the poll can pass the same request to the deletion manager and later
				// calls can be matched against it.
				currentdeleterequest = new DeleteRequest(_typeOfDelete, _PixID, _SubAccountID);
				DeleteRequestManager.DoDeleteRequest(_typeOfDelete, _PixID, _SubAccountID);
				return true;
			}
			else
			{
				IsWaitingToRunAnotherQuery = true;
				bool justwaiting = true;
				if (currentrequest == CurrentServerRequestType.DeletingPlayerData)
				{
					if (currentdeleterequest.DoTheseMatch(_typeOfDelete, _PixID, _SubAccountID))
						justwaiting = false;
				}


				if (justwaiting)
				{
					for (int i = 0; i < PendingDeleteUserRequests.Count; i++)
					{
						if (PendingDeleteUserRequests[i].DoTheseMatch(_typeOfDelete, _PixID, _SubAccountID))
							justwaiting = false;
					}

					if (justwaiting)
					{
						PendingDeleteUserRequests.Add(new DeleteRequest(_typeOfDelete, _PixID, _SubAccountID));
						IsWaitingToRunAnotherQuery = true;
						return true;
					}
				}

			}
			return false;
		}

		/// <summary>
		/// This should be called before registering any Sub accounts, but this function does not do it, it should be called in your client
		/// </summary>
		/// <param name="socialToRegister"></param>
		/// <param name="UIDOfSocialType"></param>
		/// <param name="aTokenOfSocialType"></param>
		/// <param name="PixUID"></param>
		public static bool RegisterSubAccount(SocialType socialToRegister, string UIDOfSocialType, string aTokenOfSocialType, string PixUID)
		{
			if (!IsRunningServerRequest)
			{
				IsRunningServerRequest = true;
				currentrequest = CurrentServerRequestType.RegisteringSubAccount;
				SocialSereverQueries.ServerCall_RegisterSubAccount(socialToRegister, UIDOfSocialType, aTokenOfSocialType, PixUID);
				// Set after the call is sent; it is read only by duplicate checks made while this
				// registration runs.
				SubAccountBeingRegistered = socialToRegister;
				return true;
			}
			else
			{
				IsWaitingToRunAnotherQuery = true;
				// Duplicates are judged by social type only. While type X registers, or an X is
				// queued, another X with a different UID or token returns false and is not kept.
				bool justwaiting = true;
				if (currentrequest == CurrentServerRequestType.RegisteringSubAccount)
				{
					if (SubAccountBeingRegistered == socialToRegister)
						justwaiting = false;
				}


				if (justwaiting)
				{
					for (int i = 0; i < SubAccountsBeingRegistered.Count; i++)
					{
						if (SubAccountsBeingRegistered[i].SubAccountTypeToBeRegistered == socialToRegister)
							justwaiting = false;
					}

					if (justwaiting)
					{
						SubAccountsBeingRegistered.Add(new SubAccountWaitingToRegister(socialToRegister, UIDOfSocialType, aTokenOfSocialType, PixUID));
						IsWaitingToRunAnotherQuery = true;
						return true;
					}
				}

			}
			return false;
		}


		/// <summary>
		/// Send data to the server and handle recieving of server data, like sucess on ghost conflict and whatnot
		/// </summary>
		/// <param name="user"></param>
		internal static void UpdateServerQuerys(UserData user)
		{

			// Phase one polls the helper for the running kind. Each case releases the gate and
			// resets currentrequest once its helper returns true; until then the request simply
			// stays running.
			if (IsRunningServerRequest)
			{
				switch (currentrequest)
				{

					case CurrentServerRequestType.ResolvingConflict_WithGhostAccount:
						if (AccountConflictStatus.AccountWasResolvedSuccesfully)
						{
							// On success the save block is lifted, the user is marked to save, and
							// the ASTROPIX pair is re-added with the new SelvanexID taken from the
							// conflict status.
							SocialManagerMain.BlockSaveGameDuringAccountConflict = false;
							IsRunningServerRequest = false;
							user.ThisUserWantsToSave = true;
							currentrequest = CurrentServerRequestType.None;
							bool issuccess = false;
							SocialPair pixpair = user.GetThisSocialPair(SocialType.ASTROPIX, out issuccess);
							user.socialpaircontainer.AddSocialType(SocialType.ASTROPIX, "", AccountConflictStatus.NewSelvanexID, "", true, user.Partylists, false);
						}
						// A failed ghost call retries by fetching the account, whose reply ends the request.
						else if (SecondaryAccountRequests.UpdateSecondaryAccountRequests(user))
						{
							IsRunningServerRequest = false;
							currentrequest = CurrentServerRequestType.None;
						}
						break;
					case CurrentServerRequestType.GettingFriendDisplayNames:
						if (user.Partylists.UpdateGettingFriendNames(user))
						{
							IsRunningServerRequest = false;
							currentrequest = CurrentServerRequestType.None;
						}
						break;


					case CurrentServerRequestType.GettingPartyList:
						if (user.Partylists.UpdateGetPartyFromServer(user))
						{
							IsRunningServerRequest = false;
							currentrequest = CurrentServerRequestType.None;
						}
						break;
					case CurrentServerRequestType.GettingFriendsList:
						if (user.Partylists.UpdateGetPartyFromServer(user))
						{
							IsRunningServerRequest = false;
							currentrequest = CurrentServerRequestType.None;
						}
						break;

					case CurrentServerRequestType.SubmittingEventScore:
						if (EventScoreHandler.UpdateEventScoreHandler(user))
						{
							IsRunningServerRequest = false;
							currentrequest = CurrentServerRequestType.None;

							//By checking if waiting to submit event score here, we avoid not being able to submit if we'd do it directly in it's own function
							//This is to avoid using any extra variable or code, since we can easily do this check here without consequences
							user.userEvents.SubmitNewScoresToServer(user); 
						}
						break;
					case CurrentServerRequestType.GettingFriendByFriendCode:
						if (ServerFriends.UpdateGettingFriendFromCode(user))
						{
							IsRunningServerRequest = false;
							currentrequest = CurrentServerRequestType.None;
						}
						break;
					case CurrentServerRequestType.DeletingPlayerData:
						// The poll receives the delete request stored when it started.
						if (DeleteRequestManager.UpdateDeleteRequestManager(user, currentdeleterequest))
						{
							IsRunningServerRequest = false;
							currentrequest = CurrentServerRequestType.None;
						}
						break;
					case CurrentServerRequestType.RegisteringSubAccount:
						if (SubAccountRegistration.UpdateSubAccountRegistration(user))
						{
							IsRunningServerRequest = false;
							currentrequest = CurrentServerRequestType.None;
						}

						break;
					case CurrentServerRequestType.GettingExistingSocialInfo:
						if (SecondaryAccountRequests.UpdateSecondaryAccountRequests(user))
						{
							IsRunningServerRequest = false;
							LastSubAccountSocialtypeRequested = SocialType.SIZE_OF_ENUM;
							currentrequest = CurrentServerRequestType.None;
						}
						break;
					case CurrentServerRequestType.GettingFreindSelvanexUID:
						if (FriendPendingPixonas.UpdateFriendPendingPixonas(user))
						{
							IsRunningServerRequest = false;
							currentrequest = CurrentServerRequestType.None;
						}
						break;
					case CurrentServerRequestType.GettingMessagesFroPixBox:
						if (PixBoxRequestManager.UpdatePixBoxRequestManager(user))
						{
							IsRunningServerRequest = false;
							currentrequest = CurrentServerRequestType.None;
						}
						break;
					case CurrentServerRequestType.SettingDisplayName:
						if (SetDisplayName.UpdateSetDisplayName(user))
						{
							IsRunningServerRequest = false;
							currentrequest = CurrentServerRequestType.None;
						}
						break;
					case CurrentServerRequestType.SendingMessageToOtherUser:
						if (SendMessageUpdater.UpsateSendingMessageToServer(user))
						{
							IsRunningServerRequest = false;
							currentrequest = CurrentServerRequestType.None;
						}
						break;
					case CurrentServerRequestType.GettingOwnFriendCode:
						// getfriendcode is always assigned by GetOwnFriendCode together with this
						// request kind, so it is set whenever this case runs.
						if (getfriendcode.UpdateGetOwnFriendCodeManager(user))
						{
							IsRunningServerRequest = false;
							currentrequest = CurrentServerRequestType.None;
						}
						break;
					case CurrentServerRequestType.DeletingSubAccount:
						if (SubAccountDeleteManager.UpdateSubAccountDeleteManager(user))
						{
							IsRunningServerRequest = false;
							currentrequest = CurrentServerRequestType.None;
						}
						break;
					case CurrentServerRequestType.GettingOwnDisplayName:
						if (GetOwnDisplayName.UpdateGetOwnDisplayName(user))
						{
							IsRunningServerRequest = false;
							currentrequest = CurrentServerRequestType.None;
						}
						break;
					case CurrentServerRequestType.GettingEvents:
						if (GetEventsManager.UpdategetEventsManager(user))
						{
							IsRunningServerRequest = false;
							currentrequest = CurrentServerRequestType.None;
						}
						break;
					case CurrentServerRequestType.CreateParty:
						if (partyrequestmanager.UpdateCreateParty(user))
						{
							IsRunningServerRequest = false;
							currentrequest = CurrentServerRequestType.None;
						}
						break;
					case CurrentServerRequestType.GettingScoresFromServer:
						if (EventScoreHandler.UpdateGetScores(user))
						{
							IsRunningServerRequest = false;
							currentrequest = CurrentServerRequestType.None;
						}
						break;
					case CurrentServerRequestType.FindPartyById:
						if (partyrequestmanager.UpdateFindPartyById(user))
						{
							IsRunningServerRequest = false;
							currentrequest = CurrentServerRequestType.None;
						}
						break;
					case CurrentServerRequestType.JoinParty:
						if (partyrequestmanager.UpdateJoinParty(user))
						{
							IsRunningServerRequest = false;
							currentrequest = CurrentServerRequestType.None;
						}
						break;
					case CurrentServerRequestType.ExitParty:
						if (partyrequestmanager.UpdateExitParty(user))
						{
							IsRunningServerRequest = false;
							currentrequest = CurrentServerRequestType.None;
						}
						break;
					case CurrentServerRequestType.GetParty:
						if (partyrequestmanager.UpdateGetParty(user))
						{
							IsRunningServerRequest = false;
							currentrequest = CurrentServerRequestType.None;
						}
						break;
					case CurrentServerRequestType.KickPartyUser:
						if (partyrequestmanager.UpdateKickUserFromParty(user))
						{
							IsRunningServerRequest = false;
							currentrequest = CurrentServerRequestType.None;
						}
						break;
					case CurrentServerRequestType.PromotePartyUser:
						if (partyrequestmanager.UpdateUpdateUserRole(user))
						{
							IsRunningServerRequest = false;
							currentrequest = CurrentServerRequestType.None;
						}
						break;
					case CurrentServerRequestType.ChangePartyName:
						if (partyrequestmanager.UpdateChangePartyName(user))
						{
							IsRunningServerRequest = false;
							currentrequest = CurrentServerRequestType.None;
						}
						break;
				}
			}

			// Phase two, in the same call, replays one queued entry once idle. The else-if chain
			// fixes the priority, so an earlier non-empty queue is served before later ones. Since
			// only one branch runs, at most one request starts per update, possibly in the same
			// update in which the previous one finished.
			if (!IsRunningServerRequest)
			{
				if (IsWaitingToRunAnotherQuery)
				{
					// The head is removed only when the call returns true. While the session is
					// disconnected, it matches itself, returns false and stays at the front, so
					// every later queue waits.
					if (GhostConflicts.Count > 0)
					{
						if (TryToResolve_GhostConflict(GhostConflicts[0].LocalPixID, GhostConflicts[0].ServerReturnedPixIDWeWillSwitchTo, GhostConflicts[0].CurrentFriendCode))
						{
							GhostConflicts.RemoveAt(0);
						}
					}

					else if (partiesrequested.Count > 0) // client asked us for party
					{
						if (GetPartyFromServer(partiesrequested[0].partyTypeRequested, user, partiesrequested[0].partyIdRequested))//ask server         // parties manager
						{
							partiesrequested.RemoveAt(0); 
						}
					}
					else if (FriendCodesRequested.Count > 0)
					{
						if (GetFriendFromFriendCode(FriendCodesRequested[0]))
						{
							FriendCodesRequested.RemoveAt(0);
						}
					}
					else if (SubAccountsWaitingToBeRetrieved.Count > 0)
					{
						// Removed even if the call could not run. When the request is busy again
						// the call re-queues it at the end of the list, so nothing is lost. An
						// empty SelvanexUID makes the call do nothing, so that entry is dropped for
						// good.
						TryToGetExistingAccount(SubAccountsWaitingToBeRetrieved[0].getthissubaccount, SubAccountsWaitingToBeRetrieved[0].SelvanexUID);
						SubAccountsWaitingToBeRetrieved.RemoveAt(0);
					}
					else if (SubAccountsBeingRegistered.Count > 0)
					{
						// The gate is idle here, so the head registration starts, returns true and
						// is removed.
						if (RegisterSubAccount(
							SubAccountsBeingRegistered[0].SubAccountTypeToBeRegistered,
							SubAccountsBeingRegistered[0].SubAccountUID,
							SubAccountsBeingRegistered[0].subAccAToken,
							SubAccountsBeingRegistered[0].PixonID)
							)
						{
							SubAccountsBeingRegistered.RemoveAt(0);
						}

					}
					else if (FriendPendingPixonas.socialsWaitingForServer.Count > 0)
					{
						if (GetFreindDataFromServer(FriendPendingPixonas.socialsWaitingForServer[0].socialpair, FriendPendingPixonas.socialsWaitingForServer[0].IsForFriendRequest))
						{
							FriendPendingPixonas.socialsWaitingForServer.RemoveAt(0);
						}
					}
					else if (WaitingToGetPixBoxMessages)
					{
						bool hasthispixie = false;
						SocialPair thepix = user.GetThisSocialPair(SocialType.ASTROPIX, out hasthispixie);
						if (hasthispixie)
						{
							// The mailbox ID is built by PrependReturn from the ASTROPIX type and
							// UID, and the user's consumed message IDs go along for deletion.
							TryToGetPixBoxMssages(Spring.Comms.SocialTypes.PrependReturn(SocialType.ASTROPIX, thepix.UID), user.pixmessages.ConsumedMessages_UID);
						}
						else
						{
							// No mailbox to fetch, so the queue goes on.
							WaitingToGetPixBoxMessages = false;
						}
					}
					else if (WaitingToSetUserDisplayName)
					{
						// Replays only the last stored name; the call clears the waiting flag when
						// it starts.
						TryToUpdateDisplayName(playerdisplayname.DisplayName, playerdisplayname.PlayerPIXUID);
					}
					else if (WaitingToGetOwnFriendCode)
					{
						GetOwnFriendCode(user);
					}
					else if (friendsWaitingForNames.Count > 0)
					{

						if (GetDisplayNames(friendsWaitingForNames[0]))
						{
							friendsWaitingForNames.RemoveAt(0);
						}
					}
					else if (socialPairsWaitingForDelete.Count > 0)
					{
						if (DeleteSpecificSubAccountFromServer(socialPairsWaitingForDelete[0].GetThisSocialtype(), socialPairsWaitingForDelete[0].UID, user))
						{
							socialPairsWaitingForDelete.RemoveAt(0);
						}
					}
					else if (WaitingToGetOwnDisplayName)
					{
						// With no ASTROPIX pair this clears the flag without sending, and the next
						// update moves further down the chain.
						GetPlayerDisplayName(user);
					}
					else if (WaitingToGetLatestEvents)
					{
						TryTGetLatestEventsFromServer(user);
					}
					else if (WaitingToGetFriendList)
					{
						GetFriendsList(user);
					}
					else if (partyrequestmanager.HasPendingCreatePartyRequests())
					{
						// The party manager supplies the next queued request. The return value is
						// ignored because the gate is idle and the call takes the direct path.
						CreatePartyRequest request = partyrequestmanager.GetPendingCreatePartyRequest();
						CreateParty(user, request.partyTypeToCreate, request.partyNameToCreate);
					}
					else if (partyrequestmanager.HasPendingFindPartyRequests())
					{
						FindPartyByIdRequest request = partyrequestmanager.GetPendingFindPartyRequest();
						FindPartyById(user, request.partyTypeToFind, request.partyIdToFind);
					}
					else if (partyrequestmanager.HasPendingJoinPartyRequests())
					{
						JoinPartyRequest request = partyrequestmanager.GetPendingJoinPartyRequest();
						JoinParty(user, request.partyTypeToJoin, request.partyIdToJoin);
					}
					else if (partyrequestmanager.HasPendingExitPartyRequests())
					{
						ExitPartyRequest request = partyrequestmanager.GetPendingExitPartyRequest();
						ExitParty(user, request.partyTypeToExit, request.partyIdToExit);
					}
					else if (partyrequestmanager.HasPendingGetPartyRequests())
					{
						PartyType request = partyrequestmanager.GetPendingGetPartyRequest();
						GetUserParty(user, request);
					}
					else if (partyrequestmanager.HasPendingKickUserFromPartyRequests())
					{
						KickUserRequest request = partyrequestmanager.GetPendingKickUserRequest();
						KickUserFromParty(user, request.partyType, request.partyId, request.memberIdToKick);
					}
					else if (partyrequestmanager.HasPendingUpdateUserRoleRequests())
					{
						UpdateUserRoleRequest request = partyrequestmanager.GetPendingUpdateUserRoleRequest();
						UpdatePartyUserRole(user, request.partyType, request.partyId, request.memberId, request.role, request.memberLimit);
					}
					else if (partyrequestmanager.HasPendingChangePartyNameRequests())
					{
						ChangePartyNameRequest request = partyrequestmanager.GetPendingChangePartyNameRequest();
						ChangePartyName(user, request.partyType, request.partyId, request.partyName);
					}
					else if (WaitingToSubmitEventScore)
					{
						// Uses no stored arguments; the user's own submit path rechecks which
						// scores are still to be sent.
						user.userEvents.SubmitNewScoresToServer(user);
					}
					else if (WaitingToGetScoresFromServer)
					{
						getScoreParams _pendingQuery = pendinggetscores.getAndRemoveEntry();

						if (_pendingQuery != null)
						{
							// The call clears the flag when it starts the query, so it is set again
							// after it: the queries left in the holder are served on later updates.
							WaitingToGetScoresFromServer = false;
							GetScoreFromLeaderBoard(_pendingQuery.LeaderBoardUID, _pendingQuery.PixID_OrClanID, _pendingQuery.IsGettingByPixID,
								_pendingQuery.GetThisManyBelowAndAbove, _pendingQuery.ForceGetThisRank);
							WaitingToGetScoresFromServer = true;
						}
						else
							WaitingToGetScoresFromServer = false;
					}
					else
					{
						// Every queue is empty, so the wait flag drops and this phase does nothing
						// until a new call queues work again.
						IsWaitingToRunAnotherQuery = false;
					}
				}
			}
		}

		/// <summary>
		/// Codes are matched by exact string, and a code already queued returns false. The running
		/// code is not compared, so repeating it while it is being looked up queues it once more.
		/// </summary>
		public static bool GetFriendFromFriendCode(string FriendCode)
		{
			if (!IsRunningServerRequest)
			{
				IsRunningServerRequest = true;
				SocialSereverQueries.GetFriendWithFriendCode(FriendCode);
				currentrequest = CurrentServerRequestType.GettingFriendByFriendCode;
				return true;
			}
			else
			{
				IsWaitingToRunAnotherQuery = true;
				bool alreadrequested = false;
				for (int i = 0; i < FriendCodesRequested.Count; i++)
				{
					if (FriendCodesRequested[i] == FriendCode)
						alreadrequested = true;
				}

				if (!alreadrequested)
				{
					FriendCodesRequested.Add(FriendCode);
					return true;
				}
			}
			return false;
		}
		#endregion


	}
}
