/*
 * Holds the party operations (create, find by id, join, get, exit, kick, change role, rename) that
 * go to the server, and applies the replies to a UserData. Each operation follows the same
 * pattern: an Add…ToQueue method stores a de-duplicated request, a caller drains it with
 * HasPending…/GetPending…, and the sending method builds a message with a callback. That callback
 * only appends the reply to a response list. A later Update… call turns the buffered replies into
 * changes on user.Partylists and user.connectedPlayers, adds a ServerResultsEntry to
 * ServerRequestPublicStatue.serversresults, and clears the list.
 */
using System;
using System.Collections.Generic;

using BrasaVel.User;
using BrasaVel.Friends;

using Spring.Data;
using Spring.DataBinding.Data;
using Spring.Comms;

namespace BrasaVel.ServerQuery.Party
{
	/// <summary>
	/// Keeps one request queue and one response buffer per operation, so the parts for each
	/// operation share no state except the UserData passed in and the static
	/// ServerRequestPublicStatue results list.
	/// </summary>
	class PartyManager
	{

		//Create Party
		List<CreatePartyRequest> createPartyRequestQueue;
		/// <summary>
		/// Pending requests in first-in, first-out order: Add…ToQueue appends to the end and
		/// GetPending… removes index 0.
		/// </summary>
		List<FindPartyByIdRequest> findPartyRequestQueue;
		List<JoinPartyRequest> joinPartyRequestQueue;
		/// <summary>
		/// Unlike the other queues, this one stores the bare PartyType, so a pending get-party
		/// request carries no party id.
		/// </summary>
		List<PartyType> getPartyRequestQueue;
		List<ExitPartyRequest> exitPartyRequestQueue;
		List<KickUserRequest> kickUserRequestQueue;
		List<UpdateUserRoleRequest> updateUserRoleRequestQueue;
		List<ChangePartyNameRequest> changePartyNameRequestQueue;

		/// <summary>
		/// Replies buffered by the ServerRespondedTo… callbacks until the matching Update… method
		/// applies them and clears the list.
		/// </summary>
		List<ServerRespondedToCreatePartyRequest> createPartyResponses;
		List<ServerRespondedToSearchPartyByIDRequest> findPartyByIdResponses;
		List<ServerRespondedToJoinPartyRequest> joinPartyResponses;
		List<ServerRespondedToGetPartyRequest> getPartyResponses;
		List<ServerRespondedToExitPartyRequest> exitPartyResponses;
		List<ServerRespondedToKickUserFromPartyRequest> kickUserFromPartyResponses;
		List<ServerRespondedToUpdateUserRoleRequest> updateUserRoleResponses;
		List<ServerRespondedToChangePartyNameRequest> changePartyNameResponses;

		/// <summary>
		/// Every list starts empty, so each HasPending… returns false and each Update… returns
		/// false until something is queued or answered.
		/// </summary>
		public PartyManager ()
		{
			createPartyRequestQueue = new List<CreatePartyRequest>();
			findPartyRequestQueue = new List<FindPartyByIdRequest>();
			joinPartyRequestQueue = new List<JoinPartyRequest>();
			getPartyRequestQueue = new List<PartyType>();
			exitPartyRequestQueue = new List<ExitPartyRequest>();
			kickUserRequestQueue = new List<KickUserRequest>();
			updateUserRoleRequestQueue = new List<UpdateUserRoleRequest>();
			changePartyNameRequestQueue = new List<ChangePartyNameRequest>();

			createPartyResponses = new List<ServerRespondedToCreatePartyRequest>();
			findPartyByIdResponses = new List<ServerRespondedToSearchPartyByIDRequest>();
			joinPartyResponses = new List<ServerRespondedToJoinPartyRequest>();
			getPartyResponses = new List<ServerRespondedToGetPartyRequest>();
			exitPartyResponses = new List<ServerRespondedToExitPartyRequest>();
			kickUserFromPartyResponses = new List<ServerRespondedToKickUserFromPartyRequest>();
			updateUserRoleResponses = new List<ServerRespondedToUpdateUserRoleRequest>();
			changePartyNameResponses = new List<ServerRespondedToChangePartyNameRequest>();
		}

		/// <summary>
		/// Builds the create message from the party name, the party type cast to int and the user's
		/// own social pair UID with its prefix added, then hands it to DoCreateParty. No local
		/// state changes here; the party appears only when UpdateCreateParty processes the reply.
		/// </summary>
		public void CreateParty (UserData user, PartyType type, string partyName)
		{
			bool hasThisPartyAlready;

			SocialPair thispix = user.GetThisSocialPair(SocialType.Spring, out hasThisPartyAlready);

			// send to server
			CreateParty p = new CreateParty();
			((CreateParty)p).n = partyName;
			((CreateParty)p).p = SocialTypes.PrependReturn(SocialType.Spring, thispix.UID);
			((CreateParty)p).t = ((int)type);
			// The callback only buffers the reply. Nothing is applied to the user until
			// UpdateCreateParty runs.
			new DoCreateParty(p, ServerRespondedToCreateParty);

		}

		/// <summary>
		/// De-duplicates by party type alone and ignores the name. For example, with (T, "A")
		/// queued, adding (T, "B") returns false and leaves the queue unchanged. Returns true only
		/// when the request was appended.
		/// </summary>
		public bool AddCreatePartyRequestToQueue (PartyType type, string partyName)
		{
			bool addThisRequestWithPName = true;

			for (int i = 0; i < createPartyRequestQueue.Count; i++)
			{

				if (createPartyRequestQueue[i].partyTypeToCreate == type)
				{
					addThisRequestWithPName = false;
				}
			}

			if (addThisRequestWithPName)
			{
				CreatePartyRequest request = new CreatePartyRequest(type, partyName);
				createPartyRequestQueue.Add(request);
			}

			return addThisRequestWithPName;
		}

        /// <summary>
        /// Only appends to createPartyResponses. All handling is deferred to UpdateCreateParty.
        /// </summary>
        void ServerRespondedToCreateParty (ServerRespondedToCreatePartyRequest resp)
		{
			createPartyResponses.Add(resp);
		}

		/// <summary>
		/// Applies every buffered create reply. Returns false and touches nothing when no replies
		/// are waiting; otherwise it processes all of them, clears the buffer, marks the user for
		/// saving and returns true.
		/// </summary>
		public bool UpdateCreateParty (UserData user)
		{
			if (createPartyResponses.Count > 0)
			{

				for (int i = 0; i < createPartyResponses.Count; i++)
				{

					// Error 0 is treated as success. Any other value is reported as UnknownError
					// without changing local party data.
					if (createPartyResponses[i].Error == 0)
					{
						
						bool hasThisPartyAlready;
						
						SocialPair thispix = user.GetThisSocialPair(SocialType.Spring, out hasThisPartyAlready);
						// The user's own social pairs are registered as a connection before
						// AddUserToParty is called, because that call is handed the same
						// connectedPlayers collection.
						user.connectedPlayers.AddNewPlayerConnection(user.socialpaircontainer.GetAllAvaialbleSocialPairs(), ref user.ThisUserWantsToSave, user, false);
						
						// The party description (name, id, type) comes from the server reply, not
						// from the name that was requested.
						user.Partylists.SetClanDescription(createPartyResponses[i].ClanName, createPartyResponses[i].ClanID, createPartyResponses[i].Type);
						// The creator is added as Captain, and the final true argument is passed
						// only for this local user.
						user.Partylists.AddUserToParty(thispix.UID, user.connectedPlayers, createPartyResponses[i].Type, PartyUserRole.Captain, true);
						
						ServerResultsEntry entry = new ServerResultsEntry(CurrentServerRequestType.CreateParty, ServerCommunicationErrorType.SUCCESS);
						ServerRequestPublicStatue.serversresults.Add(entry);
					}
					else
					{
						ServerResultsEntry entry = new ServerResultsEntry(CurrentServerRequestType.CreateParty, ServerCommunicationErrorType.UnknownError);
						ServerRequestPublicStatue.serversresults.Add(entry);
					}
				}

				createPartyResponses.Clear();

				// Set once per non-empty batch, even when every reply in it failed.
				user.ThisUserWantsToSave = true;

				return true;
			}

			return false;
		}

		/// <summary>
		/// Check this before calling GetPendingCreatePartyRequest. Index 0 of an empty List throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public bool HasPendingCreatePartyRequests ()
		{
			return createPartyRequestQueue.Count > 0;
		}

		/// <summary>
		/// Removes and returns the oldest queued create request.
		/// </summary>
		public CreatePartyRequest GetPendingCreatePartyRequest ()
		{
			CreatePartyRequest requestToReturn = createPartyRequestQueue[0];
			createPartyRequestQueue.RemoveAt(0);

			return requestToReturn;
		}

		/// <summary>
		/// Sends a search for a party of the given type and id together with the user's prefixed
		/// UID. Always returns true, because the outcome arrives only through the callback.
		/// </summary>
		public bool FindPartyById (UserData user, PartyType type, string partyId)
		{
			bool hasThisUserAlready;

			SocialPair thispix = user.GetThisSocialPair(SocialType.Spring, out hasThisUserAlready);

			// send to server
			FindPartyById p = new FindPartyById();
			((FindPartyById)p).t = ((int)type);
			((FindPartyById)p).p = partyId;
			((FindPartyById)p).u = SocialTypes.PrependReturn(SocialType.Spring, thispix.UID);
			new DoFindPartyById(p, ServerRespondedToFindPartyById);

			return true;
		}

		/// <summary>
		/// Like the create queue, this de-duplicates by party type only, so a second id for the
		/// same type is rejected while the first is still queued.
		/// </summary>
		public bool AddFindPartyByIdToQueue (PartyType type, string partyId)
		{
			bool addThisRequestWithPName = true;

			for (int i = 0; i < findPartyRequestQueue.Count; i++)
			{

				if (findPartyRequestQueue[i].partyTypeToFind == type)
				{
					addThisRequestWithPName = false;
				}
			}

			if (addThisRequestWithPName)
			{
				FindPartyByIdRequest request = new FindPartyByIdRequest(type, partyId);
				findPartyRequestQueue.Add(request);
			}

			return addThisRequestWithPName;
		}

        void ServerRespondedToFindPartyById (ServerRespondedToSearchPartyByIDRequest resp)
		{
			findPartyByIdResponses.Add(resp);
		}

		/// <summary>
		/// Turns each buffered search reply into a result entry. A found party yields SUCCESS
		/// carrying type, id, name and member count; a missing party yields NotFound; a non-zero
		/// Error yields UnknownError. Local party lists are not modified.
		/// </summary>
		public bool UpdateFindPartyById (UserData user)
		{
			if (findPartyByIdResponses.Count > 0)
			{

				for (int i = 0; i < findPartyByIdResponses.Count; i++)
				{

					if (findPartyByIdResponses[i].Error == 0)
					{
						if (findPartyByIdResponses[i].Found)
						{//Check user isnt in this clan
							
							// A found party that the user already belongs to is reported as
							// UnknownError rather than SUCCESS, and the break stops the loop for
							// the rest of this batch.
							if (findPartyByIdResponses[i].IsUserInThisClan)
							{
								ServerResultsEntry entry = new ServerResultsEntry(CurrentServerRequestType.FindPartyById, ServerCommunicationErrorType.UnknownError);
								ServerRequestPublicStatue.serversresults.Add(entry);
								break;
							}
							
							ServerResultsEntry single = new ServerResultsEntry(CurrentServerRequestType.FindPartyById, ServerCommunicationErrorType.SUCCESS);
							// Only this entry carries clan details. The NotFound and error entries
							// carry just the request type and status.
							single.AddClanInfoRetrieved(findPartyByIdResponses[i].partyType, findPartyByIdResponses[i].ClanID, findPartyByIdResponses[i].ClanName, findPartyByIdResponses[i].MemberCount);
							ServerRequestPublicStatue.serversresults.Add(single);
						}
						else
						{
							ServerResultsEntry entry = new ServerResultsEntry(CurrentServerRequestType.FindPartyById, ServerCommunicationErrorType.NotFound);
							ServerRequestPublicStatue.serversresults.Add(entry);
						}
					}
					else
					{
						ServerResultsEntry entry = new ServerResultsEntry(CurrentServerRequestType.FindPartyById, ServerCommunicationErrorType.UnknownError);
						ServerRequestPublicStatue.serversresults.Add(entry);
					}
				}

				// Unlike the other Update… methods, this one does not set ThisUserWantsToSave,
				// since no user data changed.
				findPartyByIdResponses.Clear();

				return true;
			}

			return false;
		}

		public bool HasPendingFindPartyRequests ()
		{
			return findPartyRequestQueue.Count > 0;
		}

		public FindPartyByIdRequest GetPendingFindPartyRequest ()
		{
			FindPartyByIdRequest requestToReturn = findPartyRequestQueue[0];
			findPartyRequestQueue.RemoveAt(0);

			return requestToReturn;
		}

		//Join Party
		public bool JoinParty (UserData user, PartyType type, string partyId)
		{
			bool hasThisUserAlready;

			SocialPair thispix = user.GetThisSocialPair(SocialType.Spring, out hasThisUserAlready);

			// send to server
			JoinParty p = new JoinParty();
			((JoinParty)p).t = ((int)type);
			((JoinParty)p).c = partyId;
			((JoinParty)p).p = SocialTypes.PrependReturn(SocialType.Spring, thispix.UID);
			new DoJoinParty(p, ServerRespondedToJoinParty);

			return true;
		}

		/// <summary>
		/// De-duplicates by party type only. The party id is not compared.
		/// </summary>
		public bool AddJoinPartyToQueue (PartyType type, string partyId)
		{
			bool addThisRequestWithPName = true;

			for (int i = 0; i < joinPartyRequestQueue.Count; i++)
			{

				if (joinPartyRequestQueue[i].partyTypeToJoin == type)
				{
					addThisRequestWithPName = false;
				}
			}

			if (addThisRequestWithPName)
			{
				JoinPartyRequest request = new JoinPartyRequest(type, partyId);
				joinPartyRequestQueue.Add(request);
			}

			return addThisRequestWithPName;
		}

		void ServerRespondedToJoinParty (ServerRespondedToJoinPartyRequest resp)
		{
			joinPartyResponses.Add(resp);
		}

		/// <summary>
		/// Applies join replies. When the reply is successful and no local party of that type
		/// exists yet, it rebuilds the party from the reply's member id and role lists, then posts
		/// a SUCCESS entry with the full member list.
		/// </summary>
		public bool UpdateJoinParty (UserData user)
		{
			if (joinPartyResponses.Count > 0)
			{

				for (int i = 0; i < joinPartyResponses.Count; i++)
				{

				

					if (joinPartyResponses[i].Error == 0)
					{

						bool hasThisPartyAlready;
						// A party of this type is looked up first. If one already exists, the
						// whole member-building block is skipped.
						PartyList existingparty = user.Partylists.GetThisParty(joinPartyResponses[i].Type, out hasThisPartyAlready);

						if(!hasThisPartyAlready){
							// ClanMemberPixIds and ClanMemberRoles are read with the same index z,
							// so the role list must be at least as long as the id list.
							for (int z = 0; z < joinPartyResponses[i].ClanMemberPixIds.Count; z++)
							{
								SocialPairListHolder newsocialpairs = new SocialPairListHolder();
								// Member ids arrive prefixed. StripPrepend removes the prefix, so
								// the comparison with the local UID below and the stored ids use
								// the bare form.
								string uid = SocialTypes.StripPrepend(joinPartyResponses[i].ClanMemberPixIds[z]);

								newsocialpairs.AddSocialType(SocialType.Spring, "", uid, "", true, user.Partylists, true);
								user.connectedPlayers.AddNewPlayerConnection(newsocialpairs.GetAllAvaialbleSocialPairs(), ref user.ThisUserWantsToSave, user, false);

								// The server's integer role is cast straight to PartyUserRole.
								PartyUserRole role = (PartyUserRole)joinPartyResponses[i].ClanMemberRoles[z];

								bool hasThisUserAlready;
								bool isThisPlayer = false;
								SocialPair thispix = user.GetThisSocialPair(SocialType.Spring, out hasThisUserAlready);
								// isThisPlayer is true only for the member whose UID matches the
								// local user's own pair, which is the same flag CreateParty's path
								// passes for the creator.
								if (thispix.UID == uid)
								{
									isThisPlayer = true;
								}

								user.Partylists.AddUserToParty(uid, user.connectedPlayers, joinPartyResponses[i].Type, role, isThisPlayer);
								// The description is set again on every member iteration with
								// identical values, so it is in place whether or not the member
								// list is empty only when at least one member exists.
								user.Partylists.SetClanDescription(joinPartyResponses[i].ClanName, joinPartyResponses[i].ClanID, joinPartyResponses[i].Type);
							}

							ServerResultsEntry entry = new ServerResultsEntry(CurrentServerRequestType.JoinParty, ServerCommunicationErrorType.SUCCESS);
							entry.AddClanInfoRetrieved(joinPartyResponses[i].Type, joinPartyResponses[i].ClanID, joinPartyResponses[i].ClanName, joinPartyResponses[i].ClanMemberPixIds, joinPartyResponses[i].ClanMemberRoles);
							ServerRequestPublicStatue.serversresults.Add(entry);
						}

					}
					else
					{
						ServerResultsEntry entry = new ServerResultsEntry(CurrentServerRequestType.JoinParty, ServerCommunicationErrorType.UnknownError);
						ServerRequestPublicStatue.serversresults.Add(entry);
					}
				}

				joinPartyResponses.Clear();

				user.ThisUserWantsToSave = true;

				return true;
			}

			return false;
		}

		public bool HasPendingJoinPartyRequests ()
		{
			return joinPartyRequestQueue.Count > 0;
		}

		public JoinPartyRequest GetPendingJoinPartyRequest ()
		{
			JoinPartyRequest requestToReturn = joinPartyRequestQueue[0];
			joinPartyRequestQueue.RemoveAt(0);

			return requestToReturn;
		}

		//GetParty
		public bool GetParty (UserData user, PartyType type)
		{
			bool hasThisUserAlready;

			SocialPair thispix = user.GetThisSocialPair(SocialType.Spring, out hasThisUserAlready);

			// send to server
			GetParty p = new GetParty();
			((GetParty)p).p = SocialTypes.PrependReturn(SocialType.Spring, thispix.UID);
			((GetParty)p).t = ((int)type);
			new DoGetPartyRequest(p, ServerRespondedToGetParty);

			return true;
		}

		/// <summary>
		/// Rejects a type that is already waiting. Because the queue stores only PartyType,
		/// equality on the enum is the whole test.
		/// </summary>
		public bool AddGetPartyToQueue (PartyType type)
		{
			bool addThisRequest = true;

			for (int i = 0; i < getPartyRequestQueue.Count; i++)
			{

				if (getPartyRequestQueue[i] == type)
				{
					addThisRequest = false;
				}
			}

			if (addThisRequest)
			{
				getPartyRequestQueue.Add(type);
			}

			return addThisRequest;
		}

		void ServerRespondedToGetParty (ServerRespondedToGetPartyRequest resp)
		{
			getPartyResponses.Add(resp);
		}

		/// <summary>
		/// Replaces the local party of each replied type with the server's copy. Entries are posted
		/// only while NeedDisplayFeedback is true, and the flag is reset to true after the batch.
		/// </summary>
		public bool UpdateGetParty (UserData user)
		{
			if (getPartyResponses.Count > 0)
			{

				for (int i = 0; i < getPartyResponses.Count; i++)
				{

					if (getPartyResponses[i].Error == 0)
					{

						ServerResultsEntry entry;

						if (getPartyResponses[i].Found)
						{
							
							// A found party is rebuilt from scratch: any existing local party of
							// that type is removed first, so members missing from the reply do not
							// linger.
							entry = new ServerResultsEntry(CurrentServerRequestType.GetParty, ServerCommunicationErrorType.SUCCESS);
							bool hasThisuser;
							PartyList thisparty = user.Partylists.GetThisParty(getPartyResponses[i].Type, out hasThisuser);
							if (hasThisuser)
							{
								user.Partylists.RemoveParty( getPartyResponses[i].Type);
							}

							
							// Unlike the join path, the description is set before the member loop,
							// so it is applied even when the member list is empty.
							user.Partylists.SetClanDescription(getPartyResponses[i].ClanName, getPartyResponses[i].ClanID, getPartyResponses[i].Type);

							for (int z = 0; z < getPartyResponses[i].MemberPixIDs.Count; z++)
							{
								SocialPairListHolder newsocialpairs = new SocialPairListHolder();
								string pixId = SocialTypes.StripPrepend(getPartyResponses[i].MemberPixIDs[z]);

								newsocialpairs.AddSocialType(SocialType.Spring, "", pixId, "", true, user.Partylists, true);
								user.connectedPlayers.AddNewPlayerConnection(newsocialpairs.GetAllAvaialbleSocialPairs(), ref user.ThisUserWantsToSave, user, false);
								
								// MemberRoles is indexed in parallel with MemberPixIDs and needs
								// at least as many entries.
								PartyUserRole role = (PartyUserRole)getPartyResponses[i].MemberRoles[z];
								
								bool hasThisUserAlready;
								bool isThisPlayer = false;
								SocialPair thispix = user.GetThisSocialPair(SocialType.Spring, out hasThisUserAlready);
								if (thispix.UID == pixId)
								{
									isThisPlayer = true;
								}

								user.Partylists.AddUserToParty(pixId, user.connectedPlayers, getPartyResponses[i].Type, role, isThisPlayer);
							}
						}
						else
						{
							// Not found means the user has no party of this type on the server, so
							// any local copy is removed to match.
							entry = new ServerResultsEntry(CurrentServerRequestType.GetParty, ServerCommunicationErrorType.NotFound);

							bool hasThisuser;
							PartyList thisparty = user.Partylists.GetThisParty(getPartyResponses[i].Type, out hasThisuser);
							if (hasThisuser)
							{
								user.Partylists.RemoveParty( getPartyResponses[i].Type);
							}
						}
						// A caller can set NeedDisplayFeedback to false before a batch to process
						// replies silently. The entry is still built but never added.
						if (ServerRequestPublicStatue.NeedDisplayFeedback)
						{
							ServerRequestPublicStatue.serversresults.Add(entry);
						}
					}
					else
					{
						ServerResultsEntry entry = new ServerResultsEntry(CurrentServerRequestType.GetParty, ServerCommunicationErrorType.UnknownError);
						if (ServerRequestPublicStatue.NeedDisplayFeedback)
						{
							ServerRequestPublicStatue.serversresults.Add(entry);
						}
					}



				}

				getPartyResponses.Clear();

				// Restored after every non-empty batch, so suppression lasts for one batch of
				// replies only.
				ServerRequestPublicStatue.NeedDisplayFeedback = true;

				user.ThisUserWantsToSave = true;

				return true;
			}

			return false;
		}

		public bool HasPendingGetPartyRequests ()
		{
			return getPartyRequestQueue.Count > 0;
		}

		public PartyType GetPendingGetPartyRequest ()
		{
			PartyType requestToReturn = getPartyRequestQueue[0];
			getPartyRequestQueue.RemoveAt(0);

			return requestToReturn;
		}

		//Exit Party
		public bool ExitParty (UserData user, PartyType type, string partyId)
		{
			bool hasThisUserAlready;

			SocialPair thispix = user.GetThisSocialPair(SocialType.Spring, out hasThisUserAlready);

			// send to server
			ExitParty p = new ExitParty();
			((ExitParty)p).t = ((int)type);
			((ExitParty)p).c = partyId;
			((ExitParty)p).p = SocialTypes.PrependReturn(SocialType.Spring, thispix.UID);
			new DoExitParty(p, ServerRespondedToExitParty);

			return true;
		}

		/// <summary>
		/// De-duplicates by party type only.
		/// </summary>
		public bool AddExitPartyToQueue (PartyType type, string partyId)
		{
			bool addThisRequestWithPName = true;

			for (int i = 0; i < exitPartyRequestQueue.Count; i++)
			{

				if (exitPartyRequestQueue[i].partyTypeToExit == type)
				{
					addThisRequestWithPName = false;
				}
			}

			if (addThisRequestWithPName)
			{
				ExitPartyRequest request = new ExitPartyRequest(type, partyId);
				exitPartyRequestQueue.Add(request);
			}

			return addThisRequestWithPName;
		}

		void ServerRespondedToExitParty (ServerRespondedToExitPartyRequest resp)
		{
			exitPartyResponses.Add(resp);
		}

		/// <summary>
		/// Removes the local party of the reply's type only when Error is 0 and Success is true.
		/// Every other case posts UnknownError and leaves local data alone.
		/// </summary>
		public bool UpdateExitParty (UserData user)
		{
			if (exitPartyResponses.Count > 0)
			{

				for (int i = 0; i < exitPartyResponses.Count; i++)
				{

					if (exitPartyResponses[i].Error == 0)
					{
						if (exitPartyResponses[i].Success)
						{
                            user.Partylists.RemoveParty(exitPartyResponses[i].PartyType);
							ServerResultsEntry entry = new ServerResultsEntry(CurrentServerRequestType.ExitParty, ServerCommunicationErrorType.SUCCESS);
							ServerRequestPublicStatue.serversresults.Add(entry);
						}
						else
						{
							ServerResultsEntry entry = new ServerResultsEntry(CurrentServerRequestType.ExitParty, ServerCommunicationErrorType.UnknownError);
							ServerRequestPublicStatue.serversresults.Add(entry);
						}
					}
					else
					{
						ServerResultsEntry entry = new ServerResultsEntry(CurrentServerRequestType.ExitParty, ServerCommunicationErrorType.UnknownError);
						ServerRequestPublicStatue.serversresults.Add(entry);
					}
				}

				exitPartyResponses.Clear();

				user.ThisUserWantsToSave = true;

				return true;
			}

			return false;
		}

		public bool HasPendingExitPartyRequests ()
		{
			return exitPartyRequestQueue.Count > 0;
		}

		public ExitPartyRequest GetPendingExitPartyRequest ()
		{
			ExitPartyRequest requestToReturn = exitPartyRequestQueue[0];
			exitPartyRequestQueue.RemoveAt(0);

			return requestToReturn;
		}

		//KickUserFromParty
		public bool KickUserFromParty (UserData user, PartyType type, string partyId, string memberId, string pixId)
		{
			// send to server
			KickUserFromParty p = new KickUserFromParty();
			((KickUserFromParty)p).t = ((int)type);
			((KickUserFromParty)p).c = partyId;
			((KickUserFromParty)p).p = SocialTypes.PrependReturn(SocialType.Spring, pixId);
			((KickUserFromParty)p).m = SocialTypes.PrependReturn(SocialType.Spring, memberId);
			new DoKickUserFromParty(p, ServerRespondedToKickUserFromParty);

			return true;
		}

		/// <summary>
		/// A duplicate here must match on all three of type, party id and member id, so different
		/// members of the same party can be queued together.
		/// </summary>
		public bool AddKickUserFromPartyToQueue (PartyType type, string partyId, string memberId)
		{
			bool addThisRequestWithPName = true;

			for (int i = 0; i < kickUserRequestQueue.Count; i++)
			{

				if (kickUserRequestQueue[i].partyType == type &&
					kickUserRequestQueue[i].partyId == partyId &&
					kickUserRequestQueue[i].memberIdToKick == memberId)
				{
					addThisRequestWithPName = false;
				}
			}

			if (addThisRequestWithPName)
			{
				KickUserRequest request = new KickUserRequest(type, partyId, memberId);
				kickUserRequestQueue.Add(request);
			}

			return addThisRequestWithPName;
		}

		void ServerRespondedToKickUserFromParty (ServerRespondedToKickUserFromPartyRequest resp)
		{
			kickUserFromPartyResponses.Add(resp);
		}

		/// <summary>
		/// On a successful kick, the member's id from the reply is stripped of its prefix and
		/// removed from the party of that type. The removedThisUser result is not consulted before
		/// SUCCESS is posted.
		/// </summary>
		public bool UpdateKickUserFromParty (UserData user)
		{
			if (kickUserFromPartyResponses.Count > 0)
			{

				for (int i = 0; i < kickUserFromPartyResponses.Count; i++)
				{

					if (kickUserFromPartyResponses[i].Error == 0)
					{
						if (kickUserFromPartyResponses[i].Success)
						{
							bool removedThisUser = false;
							user.Partylists.RemoveThisUserFromSpecificParty(SocialTypes.StripPrepend(kickUserFromPartyResponses[i].MemberPixId), kickUserFromPartyResponses[i].Type, out removedThisUser);

							ServerResultsEntry resultentry = new ServerResultsEntry(CurrentServerRequestType.KickPartyUser, ServerCommunicationErrorType.SUCCESS);
							ServerRequestPublicStatue.serversresults.Add(resultentry);
						}
						else
						{
							ServerResultsEntry entry = new ServerResultsEntry(CurrentServerRequestType.KickPartyUser, ServerCommunicationErrorType.UnknownError);
							ServerRequestPublicStatue.serversresults.Add(entry);
						}
					}
					else
					{
						ServerResultsEntry entry = new ServerResultsEntry(CurrentServerRequestType.KickPartyUser, ServerCommunicationErrorType.UnknownError);
						ServerRequestPublicStatue.serversresults.Add(entry);
					}
				}

				kickUserFromPartyResponses.Clear();

				user.ThisUserWantsToSave = true;

				return true;
			}

			return false;
		}

		public bool HasPendingKickUserFromPartyRequests ()
		{
			return kickUserRequestQueue.Count > 0;
		}

		public KickUserRequest GetPendingKickUserRequest ()
		{
			KickUserRequest requestToReturn = kickUserRequestQueue[0];
			kickUserRequestQueue.RemoveAt(0);

			return requestToReturn;
		}

		//Update User Role
		public bool UpdateUserRole (UserData user, PartyType type, string partyId, string memberId, string pixId, PartyUserRole role, int memberLimit)
		{

			UpdateUserRole p = new UpdateUserRole();
			((UpdateUserRole)p).t = ((int)type);
			((UpdateUserRole)p).c = partyId;
			((UpdateUserRole)p).m = SocialTypes.PrependReturn(SocialType.Spring, memberId);
			((UpdateUserRole)p).p = SocialTypes.PrependReturn(SocialType.Spring, pixId);
			((UpdateUserRole)p).r = ((int)role);
			((UpdateUserRole)p).l = memberLimit;
			new DoUpdateUserRole(p, ServerRespondedToUpdateUserRole);

			return true;
		}

		/// <summary>
		/// A request counts as a duplicate only when type, party id, member id and role all match.
		/// memberLimit is not compared, so a request that differs only in limit is rejected.
		/// </summary>
		public bool AddUpdateUserRoleToQueue (PartyType type, string partyId, string memberid, PartyUserRole role, int memberLimit)
		{
			bool addThisRequest = true;

			for (int i = 0; i < updateUserRoleRequestQueue.Count; i++)
			{

				if (updateUserRoleRequestQueue[i].partyType == type &&
					updateUserRoleRequestQueue[i].partyId == partyId &&
					updateUserRoleRequestQueue[i].memberId == memberid &&
					updateUserRoleRequestQueue[i].role == role)
				{
					addThisRequest = false;
				}
			}

			if (addThisRequest)
			{
				UpdateUserRoleRequest request = new UpdateUserRoleRequest(type, partyId, memberid, role, memberLimit);
				updateUserRoleRequestQueue.Add(request);
			}

			return addThisRequest;
		}

		void ServerRespondedToUpdateUserRole (ServerRespondedToUpdateUserRoleRequest resp)
		{
			updateUserRoleResponses.Add(resp);
		}

		/// <summary>
		/// Applies role replies, all of which are reported under PromotePartyUser whatever the
		/// role.
		/// </summary>
		public bool UpdateUpdateUserRole (UserData user)
		{
			if (updateUserRoleResponses.Count > 0)
			{

				for (int i = 0; i < updateUserRoleResponses.Count; i++)
				{

					if (updateUserRoleResponses[i].Error == 0)
					{
						if (updateUserRoleResponses[i].Success)
						{
							// The role is taken from the reply, not from the queued request.
							PartyUserRole role = updateUserRoleResponses[i].Role;

							bool updated = user.Partylists.UpdatePartyUserRole(updateUserRoleResponses[i].Type, user.connectedPlayers, SocialTypes.StripPrepend(updateUserRoleResponses[i].MemberPixId), role, false);

							if (role == PartyUserRole.Captain)//Demote the previous captain
							{
								// The order matters: the target is promoted first, then the member
								// identified by the reply's PixId is set to Officer. That leaves
								// the party with one captain only when PixId is the previous
								// captain.
								updated = user.Partylists.UpdatePartyUserRole(updateUserRoleResponses[i].Type, user.connectedPlayers, SocialTypes.StripPrepend(updateUserRoleResponses[i].PixId), PartyUserRole.Officer, true);
							}

							ServerResultsEntry entry = new ServerResultsEntry(CurrentServerRequestType.PromotePartyUser, ServerCommunicationErrorType.SUCCESS);
							ServerRequestPublicStatue.serversresults.Add(entry);
						}
						else
						{
							ServerResultsEntry entry = new ServerResultsEntry(CurrentServerRequestType.PromotePartyUser, ServerCommunicationErrorType.UnknownError);
							ServerRequestPublicStatue.serversresults.Add(entry);
						}
					}
					else
					{
						ServerResultsEntry entry = new ServerResultsEntry(CurrentServerRequestType.PromotePartyUser, ServerCommunicationErrorType.UnknownError);
						ServerRequestPublicStatue.serversresults.Add(entry);
					}
				}

				updateUserRoleResponses.Clear();

				user.ThisUserWantsToSave = true;

				return true;
			}

			return false;
		}

		public bool HasPendingUpdateUserRoleRequests ()
		{
			return updateUserRoleRequestQueue.Count > 0;
		}

		public UpdateUserRoleRequest GetPendingUpdateUserRoleRequest ()
		{
			UpdateUserRoleRequest requestToReturn = updateUserRoleRequestQueue[0];
			updateUserRoleRequestQueue.RemoveAt(0);

			return requestToReturn;
		}


		//Change Party Name
		public bool ChangePartyName (PartyType type, string partyId, string partyName, string pixId)
		{

			ChangePartyName p = new ChangePartyName();
			((ChangePartyName)p).t = ((int)type);
			((ChangePartyName)p).n = partyName;
			((ChangePartyName)p).c = partyId;
			((ChangePartyName)p).m = SocialTypes.PrependReturn(SocialType.Spring, pixId);
			new DoChangePartyName(p, ServerRespondedToChangePartyName);

			return true;
		}

		/// <summary>
		/// Only an identical type, id and name triple counts as a duplicate, so different names for
		/// the same party can be queued one after another.
		/// </summary>
		public bool AddChangePartyNameRequestToQueue (PartyType type, string partyId, string partyName)
		{
			bool addThisRequestWithPName = true;

			for (int i = 0; i < changePartyNameRequestQueue.Count; i++)
			{

				if (changePartyNameRequestQueue[i].partyId == partyId && changePartyNameRequestQueue[i].partyType == type && changePartyNameRequestQueue[i].partyName == partyName)
				{
					addThisRequestWithPName = false;
				}
			}

			if (addThisRequestWithPName)
			{
				ChangePartyNameRequest request = new ChangePartyNameRequest(type, partyId, partyName);
				changePartyNameRequestQueue.Add(request);
			}

			return addThisRequestWithPName;
		}

		void ServerRespondedToChangePartyName (ServerRespondedToChangePartyNameRequest resp)
		{
			changePartyNameResponses.Add(resp);
		}

		/// <summary>
		/// On success, the local clan name for the reply's type is set to the name carried in the
		/// reply. The return value of ChangeClanName does not affect the posted SUCCESS entry.
		/// </summary>
		public bool UpdateChangePartyName (UserData user)
		{
			if (changePartyNameResponses.Count > 0)
			{

				for (int i = 0; i < changePartyNameResponses.Count; i++)
				{

					if (changePartyNameResponses[i].Error == 0)
					{
						if (changePartyNameResponses[i].Success)
						{
                            bool success = user.Partylists.ChangeClanName(changePartyNameResponses[i].Type, changePartyNameResponses[i].PartyName);
							ServerResultsEntry entry = new ServerResultsEntry(CurrentServerRequestType.ChangePartyName, ServerCommunicationErrorType.SUCCESS);
							ServerRequestPublicStatue.serversresults.Add(entry);
						}
						else
						{
							ServerResultsEntry entry = new ServerResultsEntry(CurrentServerRequestType.ChangePartyName, ServerCommunicationErrorType.UnknownError);
							ServerRequestPublicStatue.serversresults.Add(entry);
						}
					}
					else
					{
						ServerResultsEntry entry = new ServerResultsEntry(CurrentServerRequestType.ChangePartyName, ServerCommunicationErrorType.UnknownError);
						ServerRequestPublicStatue.serversresults.Add(entry);
					}
				}

				// Here the save flag is set before the buffer is cleared. This is the reverse of
				// the other Update… methods, which has no effect because neither step reads the
				// other.
				user.ThisUserWantsToSave = true;

				changePartyNameResponses.Clear();

				return true;
			}

			return false;
		}

		public bool HasPendingChangePartyNameRequests ()
		{
			return changePartyNameRequestQueue.Count > 0;
		}

		public ChangePartyNameRequest GetPendingChangePartyNameRequest ()
		{
			ChangePartyNameRequest requestToReturn = changePartyNameRequestQueue[0];
			changePartyNameRequestQueue.RemoveAt(0);

			return requestToReturn;
		}

	}

	/// <summary>
	/// Pairs a party type with a party id. AddGetPartyToQueue stores only a PartyType, so its queue
	/// does not hold instances of this class.
	/// </summary>
	class GetPartyRequest
	{
		public PartyType partyTypeRequested;
		public string partyIdRequested;

		public GetPartyRequest (PartyType type, string partyId)
		{
			partyTypeRequested = type;
			partyIdRequested = partyId;
		}
	}

	/// <summary>
	/// Queued create request. AddCreatePartyRequestToQueue compares only partyTypeToCreate when
	/// checking for duplicates.
	/// </summary>
	class CreatePartyRequest
	{
		public PartyType partyTypeToCreate;
		public string partyNameToCreate;

		public CreatePartyRequest (PartyType type, string partyName)
		{
			partyTypeToCreate = type;
			partyNameToCreate = partyName;
		}

	}

	/// <summary>
	/// Queued search request. Duplicates are detected on partyTypeToFind alone.
	/// </summary>
	class FindPartyByIdRequest
	{
		public PartyType partyTypeToFind;
		public string partyIdToFind;

		public FindPartyByIdRequest (PartyType type, string partyId)
		{
			partyTypeToFind = type;
			partyIdToFind = partyId;
		}

	}

	/// <summary>
	/// Queued join request. Duplicates are detected on partyTypeToJoin alone.
	/// </summary>
	class JoinPartyRequest
	{
		public PartyType partyTypeToJoin;
		public string partyIdToJoin;

		public JoinPartyRequest (PartyType type, string partyId)
		{
			partyTypeToJoin = type;
			partyIdToJoin = partyId;
		}

	}

	/// <summary>
	/// Queued exit request. Duplicates are detected on partyTypeToExit alone.
	/// </summary>
	class ExitPartyRequest
	{
		public PartyType partyTypeToExit;
		public string partyIdToExit;

		public ExitPartyRequest (PartyType type, string partyId)
		{
			partyTypeToExit = type;
			partyIdToExit = partyId;
		}

	}

	/// <summary>
	/// Queued kick request. All three fields take part in the duplicate check.
	/// </summary>
	class KickUserRequest
	{
		public PartyType partyType;
		public string partyId;
		public string memberIdToKick;

		public KickUserRequest (PartyType type, string partyUID, string memberId)
		{
			partyType = type;
			partyId = partyUID;
			memberIdToKick = memberId;
		}

	}

	/// <summary>
	/// Queued role change. memberLimit is carried along but is the one field left out of the
	/// duplicate check.
	/// </summary>
	class UpdateUserRoleRequest
	{
		public PartyType partyType;
		public string partyId;
		public string memberId;
		public PartyUserRole role;
		public int memberLimit;

		public UpdateUserRoleRequest (PartyType type, string partyUID, string memberUID, PartyUserRole roleToUpdate, int _memberLimit)
		{
			partyType = type;
			partyId = partyUID;
			memberId = memberUID;
			role = roleToUpdate;
			memberLimit = _memberLimit;
		}

	}

	/// <summary>
	/// Queued rename. All three fields take part in the duplicate check.
	/// </summary>
	class ChangePartyNameRequest
	{
		public PartyType partyType;
		public string partyId;
		public string partyName;

		public ChangePartyNameRequest (PartyType type, string partyUID, string newName)
		{
			partyType = type;
			partyId = partyUID;
			partyName = newName;
		}
	}

}
