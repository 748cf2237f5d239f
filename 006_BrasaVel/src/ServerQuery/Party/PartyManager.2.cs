/*
 * Keeps, for each party operation (create, find by id, join, get, exit, kick, role change,
 * rename), a queue of pending requests and a list of server responses. AddXToQueue adds a request
 * unless a matching one is already waiting. HasPendingX and GetPendingX hand requests out oldest
 * first. The matching send method builds a short-field wire message and passes it, with a private
 * callback, to a DoX object. The callback only appends the response to its list. UpdateX later
 * drains that list, updates the user's Partylists and connectedPlayers, and posts a
 * ServerResultsEntry to ServerRequestPublicStatue.serversresults; only Exit and ChangePartyName
 * also set the user's save flag.
 */
using System.Collections.Generic;
using Spring.Comms;
using Spring.DataBinding.Data;
using BrasaVel.Friends;
using BrasaVel.User;

namespace BrasaVel.ServerQuery.Party
{
    /// <summary>
    /// Holds sixteen lists: one request queue and one response list for each of the eight
    /// operations. Requests and responses are never paired by identity; an UpdateX method handles
    /// whatever responses have arrived, in arrival order.
    /// </summary>
    class PartyManager
    {
        /// <summary>
        /// Pending create requests. The duplicate check in AddCreatePartyRequestToQueue compares
        /// only the party type, so this queue holds at most one request per PartyType.
        /// </summary>
        private List<CreatePartyRequest> createPartyRequestQueue;
        /// <summary>
        /// Pending find-by-id requests, at most one per PartyType, because the duplicate check
        /// ignores the id.
        /// </summary>
        private List<FindPartyByIdRequest> findPartyRequestQueue;
        /// <summary>
        /// Pending join requests, at most one per PartyType, because the duplicate check ignores
        /// the party id.
        /// </summary>
        private List<JoinPartyRequest> joinPartyRequestQueue;
        /// <summary>
        /// Stores bare PartyType values rather than request objects, because a get-party request
        /// needs nothing but the type. It holds at most one entry per type.
        /// </summary>
        private List<PartyType> getPartyRequestQueue;
        /// <summary>
        /// Pending exit requests, at most one per PartyType, because the duplicate check ignores
        /// the party id.
        /// </summary>
        private List<ExitPartyRequest> exitPartyRequestQueue;
        /// <summary>
        /// Pending kick requests. A request counts as a duplicate only when type, party id and
        /// member id all match, so several members of one party can be queued at once.
        /// </summary>
        private List<KickUserRequest> kickUserRequestQueue;
        /// <summary>
        /// Pending role changes. A request counts as a duplicate only when type, party id, member
        /// id and role all match.
        /// </summary>
        private List<UpdateUserRoleRequest> updateUserRoleRequestQueue;
        /// <summary>
        /// Pending renames. A request counts as a duplicate only when party id, type and new name
        /// all match.
        /// </summary>
        private List<ChangePartyNameRequest> changePartyNameRequestQueue;
        /// <summary>
        /// The callbacks append to this list and the seven below it. Each list is emptied only by
        /// its UpdateX method, after every entry has been looked at or skipped.
        /// </summary>
        private List<ServerRespondedToCreatePartyRequest> createPartyResponses;
        private List<ServerRespondedToSearchPartyByIDRequest> findPartyByIdResponses;
        private List<ServerRespondedToJoinPartyRequest> joinPartyResponses;
        private List<ServerRespondedToGetPartyRequest> getPartyResponses;
        private List<ServerRespondedToExitPartyRequest> exitPartyResponses;
        private List<ServerRespondedToKickUserFromPartyRequest> kickUserFromPartyResponses;
        private List<ServerRespondedToUpdateUserRoleRequest> updateUserRoleResponses;
        private List<ServerRespondedToChangePartyNameRequest> changePartyNameResponses;

        /// <summary>
        /// Starts every list empty, so each HasPendingX and UpdateX returns false until a request
        /// is queued or a response arrives.
        /// </summary>
        public PartyManager()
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

        #region CREATEPARTY
        /// <summary>
        /// Looks up the user's PLAYER social pair and sends the name as n, the player UID with its
        /// type prefix as p, and the type as an int in t. Unlike the other send methods, it returns
        /// nothing. The response comes back through ServerRespondedToCreateParty.
        /// </summary>
        public void CreateParty(UserData user, PartyType type, string partyName)
        {
            bool hasSocialPair;
            SocialPair pp = user.GetThisSocialPair(SocialType.PLAYER, out hasSocialPair);
            // PrependReturn tags the UID with the PLAYER social type. The UpdateX methods call
            // StripPrepend on ids that come back, to turn them into bare UIDs again.
            CreateParty req = new CreateParty { n = partyName, p = SocialTypes.PrependReturn(SocialType.PLAYER, pp.UID), t = (int)type };
            DoCreateParty willCompleteLater = new DoCreateParty(req, ServerRespondedToCreateParty);

            //takes a call back as well
        }

        /// <summary>
        /// Scans the queue in a line and refuses the request if any queued create has the same
        /// type, whatever its name. Example: with (type A, "X") queued, (A, "Y") returns false and
        /// is dropped, while (B, "Y") is added and returns true. The return value tells the caller
        /// whether anything was queued.
        /// </summary>
        public bool AddCreatePartyRequestToQueue(PartyType type, string partyName)
        {
            bool queueThisRequest = true;
            for (int i = 0; i < createPartyRequestQueue.Count; i++)
            {
                if (createPartyRequestQueue[i].partyTypeToCreate == type)
                {
                    queueThisRequest = false;
                    break;
                }
            }

            if (queueThisRequest)
            {
                CreatePartyRequest req = new CreatePartyRequest(type, partyName);
                createPartyRequestQueue.Add(req);
            }

            return queueThisRequest;
        }

        /// <summary>
        /// Passed to DoCreateParty as its callback. It only stores the response; all effects on the
        /// user wait for UpdateCreateParty.
        /// </summary>
        void ServerRespondedToCreateParty(ServerRespondedToCreatePartyRequest resp)
        {
            createPartyResponses.Add(resp);
        }

        /// <summary>
        /// Returns false when no responses are waiting. Otherwise it handles every stored response,
        /// clears the list and returns true. Any error other than SUCCESS is posted as
        /// UnknownError, so the specific server error does not reach serversresults.
        /// </summary>
        public bool UpdateCreateParty(UserData user)
        {
            if (createPartyResponses.Count > 0)
            {
                //process server responses and store in local variables!
                for (int i = 0; i < createPartyResponses.Count; i++)
                {
                    if (createPartyResponses[i].Error == ServerCommunicationErrorType.SUCCESS)
                    {
                        bool hasSocialPair;
                        SocialPair pp = user.GetThisSocialPair(SocialType.PLAYER, out hasSocialPair);
                        // Registers connections for all of the user's social pairs.
                        // ThisUserWantsToSave is passed by ref, so this call can set the save
                        // flag.
                        user.connectedPlayers.AddNewPlayerConnection(user.socialpaircontainer.GetAllAvaialbleSocialPairs(), ref user.ThisUserWantsToSave, user, false);
                        // Records the new clan's name and id under its type before the creator is
                        // added as a member of that type's party.
                        user.Partylists.SetClanDescription(createPartyResponses[i].ClanName, createPartyResponses[i].ClanID, createPartyResponses[i].Type);
                        // The creator is added with role ADMIN. The final true is the same flag
                        // the join and get paths compute as iAmUser; it is true here because pp is
                        // the user's own PLAYER pair.
                        user.Partylists.AddUserToParty(pp.UID, user.connectedPlayers, createPartyResponses[i].Type, PartyUserRole.ADMIN, true);

                        ServerResultsEntry e = new ServerResultsEntry(CurrentServerRequestType.CreateParty, ServerCommunicationErrorType.SUCCESS);
                        ServerRequestPublicStatue.serversresults.Add(e);
                    }
                    else
                    {
                        ServerResultsEntry e = new ServerResultsEntry(CurrentServerRequestType.CreateParty, ServerCommunicationErrorType.UnknownError);
                        ServerRequestPublicStatue.serversresults.Add(e);
                    }
                }

                // Clearing after the loop, not inside it, keeps the indexes in the for loop valid
                // while responses are read.
                createPartyResponses.Clear();
                return true;
            }
            return false;
        }

        //dequeue APIs
        public bool HasPendingCreatePartyRequests()
        {
            // Lets a caller check before GetPendingCreatePartyRequest, which does not check for an
            // empty queue.
            return (createPartyRequestQueue.Count > 0);
        }

        /// <summary>
        /// Removes and returns the oldest request (index 0), so requests leave in the order they
        /// were added. On an empty queue the List indexer throws ArgumentOutOfRangeException.
        /// </summary>
        public CreatePartyRequest GetPendingCreatePartyRequest()
        {
            CreatePartyRequest request = createPartyRequestQueue[0];
            createPartyRequestQueue.RemoveAt(0);

            return request;
        }
        #endregion

        #region FINDPARTYBYID
        /// <summary>
        /// Sends the type as t, the raw party id as p and the prefixed player UID as u. It always
        /// returns true, whatever happens to the request. The answer comes back through
        /// ServerRespondedToFindPartyById.
        /// </summary>
        public bool FindPartyById(UserData user, PartyType type, string partyId)
        {
            bool hasSocialPair;
            SocialPair pp = user.GetThisSocialPair(SocialType.PLAYER, out hasSocialPair);
            FindPartyById req = new FindPartyById { t = (int)type, p = partyId, u = SocialTypes.PrependReturn(SocialType.PLAYER, pp.UID) };
            DoFindPartyById willCompleteLater = new DoFindPartyById(req, ServerRespondedToFindPartyById);

            return true;
        }

        /// <summary>
        /// The duplicate check compares only the type. Example: with (A, "id1") queued, a search
        /// for (A, "id2") is refused until the first one has been taken out with
        /// GetPendingFindPartyRequest.
        /// </summary>
        public bool AddFindPartyByIdToQueue(PartyType type, string partyId)
        {
            //ugly but it gets the job done
            bool queueThisRequest = true;
            for (int i = 0; i < findPartyRequestQueue.Count; i++)
            {
                if (findPartyRequestQueue[i].partyTypeToFind == type)
                {
                    queueThisRequest = false;
                    break;
                }
            }

            if (queueThisRequest)
            {
                FindPartyByIdRequest req = new FindPartyByIdRequest(type, partyId);
                findPartyRequestQueue.Add(req);
            }

            return queueThisRequest;
        }

        //called by DoFindPartyById
        void ServerRespondedToFindPartyById(ServerRespondedToSearchPartyByIDRequest resp)
        {
            findPartyByIdResponses.Add(resp);
        }

        /// <summary>
        /// For each response: a server error posts UnknownError. A success where the user already
        /// belongs to the clan also posts UnknownError. Any other success posts SUCCESS with the
        /// clan details attached. It returns true whenever there was at least one response.
        /// </summary>
        public bool UpdateFindPartyById(UserData user)
        {
            if (findPartyByIdResponses.Count > 0)
            {
                for (int i = 0; i < findPartyByIdResponses.Count; i++)
                {
                    if (findPartyByIdResponses[i].Error == ServerCommunicationErrorType.SUCCESS)
                    {
                        //already a member
                        if (findPartyByIdResponses[i].IsUserInThisClan)
                        {
                            //use unknown error to indicate user is already in this clan
                            ServerResultsEntry e = new ServerResultsEntry(CurrentServerRequestType.FindPartyById, ServerCommunicationErrorType.UnknownError);
                            ServerRequestPublicStatue.serversresults.Add(e);
                            // Leaves the loop at once, and the Clear below then throws away any
                            // later responses without posting entries. Example: responses
                            // [already-member, not-member] post a single UnknownError, and the
                            // second one is never reported.
                            break;
                        }
                        else
                        {
                            ServerResultsEntry e = new ServerResultsEntry(CurrentServerRequestType.FindPartyById, ServerCommunicationErrorType.SUCCESS);
                            // Attaches type, clan id, name and member count so whoever reads
                            // serversresults can show the clan before joining.
                            e.AddClanInfoRetrieved(findPartyByIdResponses[i].partyType, findPartyByIdResponses[i].ClanID, findPartyByIdResponses[i].ClanName, findPartyByIdResponses[i].MemberCount);
                            ServerRequestPublicStatue.serversresults.Add(e);
                        }
                    }
                    else
                    {
                        ServerResultsEntry e = new ServerResultsEntry(CurrentServerRequestType.FindPartyById, ServerCommunicationErrorType.UnknownError);
                        ServerRequestPublicStatue.serversresults.Add(e);
                    }
                }

                findPartyByIdResponses.Clear();
                return true;
            }
            return false;
        }
        public bool HasPendingFindPartyRequests()
        {
            // Lets a caller check before GetPendingFindPartyRequest, which does not check for an
            // empty queue.
            return (findPartyRequestQueue.Count > 0);
        }

        public FindPartyByIdRequest GetPendingFindPartyRequest()
        {
            // Takes the oldest entry first. Calling this on an empty queue throws
            // ArgumentOutOfRangeException.
            FindPartyByIdRequest request = findPartyRequestQueue[0];
            findPartyRequestQueue.RemoveAt(0);

            return request;
        }
        #endregion

        #region JOINPARTY
        /// <summary>
        /// Sends the type as t, the party id as c and the prefixed player UID as p. It always
        /// returns true, and the answer comes back through ServerRespondedToJoinParty.
        /// </summary>
        public bool JoinParty(UserData user, PartyType type, string partyId)
        {
            bool hasSocialPair;
            SocialPair pp = user.GetThisSocialPair(SocialType.PLAYER, out hasSocialPair);
            JoinParty req = new JoinParty { t = (int)type, c = partyId, p = SocialTypes.PrependReturn(SocialType.PLAYER, pp.UID) };
            DoJoinParty willCompleteLater = new DoJoinParty(req, ServerRespondedToJoinParty);

            //takes a call back as well
            return true;
        }

        /// <summary>
        /// The duplicate check compares only the type, so a second join for the same type is
        /// refused while one is waiting, even for a different party id.
        /// </summary>
        public bool AddJoinPartyToQueue(PartyType type, string partyId)
        {
            //ugly but it gets the job done
            bool queueThisRequest = true;
            for (int i = 0; i < joinPartyRequestQueue.Count; i++)
            {
                if (joinPartyRequestQueue[i].partyTypeToJoin == type)
                {
                    queueThisRequest = false;
                    break;
                }
            }

            if (queueThisRequest)
            {
                JoinPartyRequest req = new JoinPartyRequest(type, partyId);
                joinPartyRequestQueue.Add(req);
            }

            return queueThisRequest;
        }

        /// <summary>
        /// Only stores the response. UpdateJoinParty applies it later.
        /// </summary>
        void ServerRespondedToJoinParty(ServerRespondedToJoinPartyRequest resp)
        {
            joinPartyResponses.Add(resp);
        }

        /// <summary>
        /// For a successful response it builds the local party only if the user has no party of
        /// that type yet. If one already exists, nothing is changed and no result entry is posted
        /// for that response. A failed response posts UnknownError. The list is cleared either way.
        /// </summary>
        public bool UpdateJoinParty(UserData user)
        {
            if (joinPartyResponses.Count > 0)
            {
                //process server responses and store in local variables!
                for (int j = 0; j < joinPartyResponses.Count; j++)
                {
                    if (joinPartyResponses[j].Error == ServerCommunicationErrorType.SUCCESS)
                    {
                        //UPDATE LOCAL CLAN INFORMATION ALSO

                        bool hasSocialPair;
                        // The out flag here reports whether a party of this type exists locally.
                        // The name hasSocialPair is reused for that purpose.
                        user.Partylists.GetThisParty(joinPartyResponses[j].Type, out hasSocialPair);

                        if (!hasSocialPair)
                        {
                            // ClanMemberRoles is read at the same index as ClanMemberPixIds, so
                            // the roles list must be at least as long as the id list, or the
                            // indexer throws partway through the roster.
                            for (int i = 0; i < joinPartyResponses[j].ClanMemberPixIds.Count; i++)
                            {

                                SocialPairListHolder l = new SocialPairListHolder();
                                // Removes the PLAYER type prefix the server adds, so the id
                                // matches the bare UIDs kept in the user's social pairs.
                                string pixID = SocialTypes.StripPrepend(joinPartyResponses[j].ClanMemberPixIds[i]); ;
                                // Wraps the single member in a new holder so
                                // AddNewPlayerConnection gets a list of that one pair. A new
                                // holder is made for each member, so each call registers only that
                                // member.
                                l.AddSocialType(SocialType.PLAYER, "", pixID, "", true, user.Partylists, true);
                                user.connectedPlayers.AddNewPlayerConnection(l.GetAllAvaialbleSocialPairs(), ref user.ThisUserWantsToSave, user, false);
                                PartyUserRole role = PartyUserRole.NOT_ASSIGNED;
                                // Server role codes: 0 becomes LEADER, 1 becomes ADMIN, and any
                                // other code leaves NOT_ASSIGNED. Example: ids [x, y] with roles
                                // [0, 5] give x LEADER and y NOT_ASSIGNED.
                                switch (joinPartyResponses[j].ClanMemberRoles[i])
                                {
                                    case 0:
                                        {
                                            role = PartyUserRole.LEADER;
                                            break;
                                        }
                                    case 1:
                                        {
                                            role = PartyUserRole.ADMIN;
                                            break;
                                        }
                                }
                                bool hasSocialPair2;
                                bool iAmUser = false;
                                SocialPair pp = user.GetThisSocialPair(SocialType.PLAYER, out hasSocialPair2);
                                // Marks the entry for the local user by comparing the stripped
                                // member id with the user's own PLAYER UID.
                                if (pp.UID == pixID) { iAmUser = true; }
                                user.Partylists.AddUserToParty(pixID, user.connectedPlayers, joinPartyResponses[j].Type, role, iAmUser);
                                // Runs once for each member with the same values, so the clan
                                // description is set even though it only needs setting once. With
                                // an empty member list it is never set at all.
                                user.Partylists.SetClanDescription(joinPartyResponses[j].ClanName, joinPartyResponses[j].ClanID, joinPartyResponses[j].Type);
                            }
                            ServerResultsEntry e = new ServerResultsEntry(CurrentServerRequestType.JoinParty, ServerCommunicationErrorType.SUCCESS);
                            // The entry carries the full member ids and role codes as received,
                            // still with their prefixes, next to the clan's type, id and name.
                            e.AddClanInfoRetrieved(joinPartyResponses[j].Type, joinPartyResponses[j].ClanID, joinPartyResponses[j].ClanName, joinPartyResponses[j].ClanMemberPixIds, joinPartyResponses[j].ClanMemberRoles);
                            ServerRequestPublicStatue.serversresults.Add(e);

                        }
                    }
                    else
                    {
                        ServerResultsEntry e = new ServerResultsEntry(CurrentServerRequestType.JoinParty, ServerCommunicationErrorType.UnknownError);
                        ServerRequestPublicStatue.serversresults.Add(e);
                    }
                }

                joinPartyResponses.Clear();
                return true;
            }
            return false;
        }
        public bool HasPendingJoinPartyRequests()
        {
            return (joinPartyRequestQueue.Count > 0);
        }

        public JoinPartyRequest GetPendingJoinPartyRequest()
        {
            JoinPartyRequest request = joinPartyRequestQueue[0];
            joinPartyRequestQueue.RemoveAt(0);

            return request;
        }
        #endregion

        #region GETPARTY
        /// <summary>
        /// Sends the prefixed player UID as p and the type as t, and asks for the user's current
        /// party of that type. It always returns true.
        /// </summary>
        public bool GetParty(UserData user, PartyType type)
        {
            bool hasSocialPair;
            SocialPair pp = user.GetThisSocialPair(SocialType.PLAYER, out hasSocialPair);
            GetParty req = new GetParty { p = SocialTypes.PrependReturn(SocialType.PLAYER, pp.UID), t = (int)type };
            DoGetPartyRequest willCompleteLater = new DoGetPartyRequest(req, ServerRespondedToGetParty);

            //takes a call back as well
            return true;
        }

        /// <summary>
        /// Refuses the type if it is already queued. Only the type is stored, because GetParty
        /// needs nothing else.
        /// </summary>
        public bool AddGetPartyToQueue(PartyType type)
        {
            //ugly but it gets the job done
            bool queueThisRequest = true;
            for (int i = 0; i < getPartyRequestQueue.Count; i++)
            {
                if (getPartyRequestQueue[i] == type)
                {
                    queueThisRequest = false;
                    break;
                }
            }

            if (queueThisRequest)
            {
                getPartyRequestQueue.Add(type);
            }

            return queueThisRequest;
        }

        void ServerRespondedToGetParty(ServerRespondedToGetPartyRequest resp)
        {
            getPartyResponses.Add(resp);
        }

        /// <summary>
        /// Refreshes the local party of each response's type from the server. If the server found a
        /// party, any local party of that type is dropped and rebuilt from the response. If it
        /// found none, the local party of that type is removed. Result entries are posted only
        /// while ServerRequestPublicStatue.NeedDisplayFeedback is true.
        /// </summary>
        public bool UpdateGetParty(UserData user)
        {
            if (getPartyResponses.Count > 0)
            {
                //process server responses and store in local variables!
                for (int j = 0; j < getPartyResponses.Count; j++)
                {
                    if (getPartyResponses[j].Error == ServerCommunicationErrorType.SUCCESS)
                    {
                        // The SUCCESS entry is made before the Found check, so it is posted both
                        // when a party was found and when none exists.
                        ServerResultsEntry e = new ServerResultsEntry(CurrentServerRequestType.GetParty, ServerCommunicationErrorType.SUCCESS);
                        if (getPartyResponses[j].Found == true)
                        {
                            bool b;
                            // The party returned here is not used; only the out flag b, which says
                            // whether a local party of this type exists, matters.
                            PartyList partyList = user.Partylists.GetThisParty(getPartyResponses[j].Type, out b);
                            if (b)
                            {
                                // The existing party is removed before the description is set and
                                // members are added, so the roster comes entirely from this
                                // response and is not added onto the old one.
                                user.Partylists.RemoveParty(getPartyResponses[j].Type);
                            }
                            user.Partylists.SetClanDescription(getPartyResponses[j].ClanName, getPartyResponses[j].ClanID, getPartyResponses[j].Type);
                            for (int i = 0; i < getPartyResponses[j].MemberPixIDs.Count; i++)
                            {
                                SocialPairListHolder l = new SocialPairListHolder();
                                string pixID = SocialTypes.StripPrepend(getPartyResponses[j].MemberPixIDs[i]);
                                l.AddSocialType(SocialType.PLAYER, "", pixID, "", true, user.Partylists, true);
                                user.connectedPlayers.AddNewPlayerConnection(l.GetAllAvaialbleSocialPairs(), ref user.ThisUserWantsToSave, user, false);
                                PartyUserRole role = PartyUserRole.NOT_ASSIGNED;
                                // Same role mapping as the join path: 0 becomes LEADER, 1 becomes
                                // ADMIN, and any other value stays NOT_ASSIGNED. MemberRoles must
                                // be at least as long as MemberPixIDs.
                                switch (getPartyResponses[j].MemberRoles[i])
                                {
                                    case 0:
                                        {
                                            role = PartyUserRole.LEADER;
                                            break;
                                        }
                                    case 1:
                                        {
                                            role = PartyUserRole.ADMIN;
                                            break;
                                        }
                                }
                                bool hasSocialPair;
                                bool iAmUser = false;
                                SocialPair pp = user.GetThisSocialPair(SocialType.PLAYER, out hasSocialPair);
                                if (pp.UID == pixID) { iAmUser = true; }
                                user.Partylists.AddUserToParty(pixID, user.connectedPlayers, getPartyResponses[j].Type, role, iAmUser);
                            }
                        }
                        else
                        {
                            //UPDATE LOCAL CLAN INFORMATION ALSO
                            bool b = false;
                            user.Partylists.GetThisParty(getPartyResponses[j].Type, out b);
                            if (b)
                            {
                                user.Partylists.RemoveParty(getPartyResponses[j].Type);

                            }
                        }
                        // When a caller has turned NeedDisplayFeedback off, the local update still
                        // happens but no entry reaches serversresults.
                        if (ServerRequestPublicStatue.NeedDisplayFeedback) { ServerRequestPublicStatue.serversresults.Add(e); }
                    }
                    else
                    {
                        ServerResultsEntry e = new ServerResultsEntry(CurrentServerRequestType.GetParty, ServerCommunicationErrorType.UnknownError);
                        if (ServerRequestPublicStatue.NeedDisplayFeedback) { ServerRequestPublicStatue.serversresults.Add(e); }
                    }
                }

                getPartyResponses.Clear();
                // Resets the flag after each batch that holds at least one response, so turning it
                // off silences only the next processed batch. Example: flag set to false, two
                // responses arrive, neither posts an entry, and the flag is true again afterwards.
                ServerRequestPublicStatue.NeedDisplayFeedback = true;
                return true;
            }
            return false;
        }
        public bool HasPendingGetPartyRequests()
        {
            return (getPartyRequestQueue.Count > 0);
        }

        /// <summary>
        /// Returns the oldest queued type. Like the other dequeue methods, it throws
        /// ArgumentOutOfRangeException on an empty queue, so check HasPendingGetPartyRequests
        /// first.
        /// </summary>
        public PartyType GetPendingGetPartyRequest()
        {
            PartyType type = getPartyRequestQueue[0];
            getPartyRequestQueue.RemoveAt(0);

            return type;
        }
        #endregion

        #region EXITPARTY
        /// <summary>
        /// Sends the type as t, the party id as c and the prefixed player UID as p. It always
        /// returns true.
        /// </summary>
        public bool ExitParty(UserData user, PartyType type, string partyId)
        {
            bool hasSocialPair;
            SocialPair pp = user.GetThisSocialPair(SocialType.PLAYER, out hasSocialPair);
            ExitParty req = new ExitParty { t = (int)type, c = partyId, p = SocialTypes.PrependReturn(SocialType.PLAYER, pp.UID) };
            DoExitParty willCompleteLater = new DoExitParty(req, ServerRespondedToExitParty);

            //takes a call back as well
            return true;
        }

        /// <summary>
        /// The duplicate check compares only the type, so at most one exit per PartyType is waiting
        /// at a time.
        /// </summary>
        public bool AddExitPartyToQueue(PartyType type, string partyId)
        {
            //ugly but it gets the job done
            bool queueThisRequest = true;
            for (int i = 0; i < exitPartyRequestQueue.Count; i++)
            {
                if (exitPartyRequestQueue[i].partyTypeToExit == type)
                {
                    queueThisRequest = false;
                    break;
                }
            }

            if (queueThisRequest)
            {
                ExitPartyRequest req = new ExitPartyRequest(type, partyId);
                exitPartyRequestQueue.Add(req);
            }

            return queueThisRequest;
        }

        void ServerRespondedToExitParty(ServerRespondedToExitPartyRequest resp)
        {
            exitPartyResponses.Add(resp);
        }

        //clean user's local PartyList if he is successful in leaving the group
        public bool UpdateExitParty(UserData user)
        {
            if (exitPartyResponses.Count > 0)
            {
                //process server responses and store in local variables!
                for (int j = 0; j < exitPartyResponses.Count; j++)
                {
                    if (exitPartyResponses[j].Error == ServerCommunicationErrorType.SUCCESS)
                    {
                        if (exitPartyResponses[j].Success == true)
                        {
                            //we've left the party, remove the party locally as well!
                            user.Partylists.RemoveParty(exitPartyResponses[j].PartyType);
                            ServerResultsEntry e = new ServerResultsEntry(CurrentServerRequestType.ExitParty, ServerCommunicationErrorType.SUCCESS);
                            ServerRequestPublicStatue.serversresults.Add(e);
                        }
                        else
                        {
                            ServerResultsEntry e = new ServerResultsEntry(CurrentServerRequestType.ExitParty, ServerCommunicationErrorType.UnknownError);
                            ServerRequestPublicStatue.serversresults.Add(e);
                        }
                    }
                    else
                    {
                        ServerResultsEntry e = new ServerResultsEntry(CurrentServerRequestType.ExitParty, ServerCommunicationErrorType.UnknownError);
                        ServerRequestPublicStatue.serversresults.Add(e);
                    }
                }

                exitPartyResponses.Clear();
                // Set after every batch, including one made only of failures, so the user data is
                // marked for saving whenever any exit response has been handled.
                user.ThisUserWantsToSave = true;
                return true;
            }
            return false;
        }
        public bool HasPendingExitPartyRequests()
        {
            return (exitPartyRequestQueue.Count > 0);
        }

        public ExitPartyRequest GetPendingExitPartyRequest()
        {
            ExitPartyRequest request = exitPartyRequestQueue[0];
            exitPartyRequestQueue.RemoveAt(0);

            return request;
        }
        #endregion

        #region KICK_USER_FROM_PARTY
        /// <summary>
        /// Sends the type as t, the party id as c, pixId with its prefix as p and the member to
        /// remove with its prefix as m. Unlike create and join, the acting player's id comes from
        /// the caller, not from a social-pair lookup.
        /// </summary>
        public bool KickUserFromParty(UserData user, PartyType type, string partyId, string memberId, string pixId)
        {
            KickUserFromParty req = new KickUserFromParty { t = (int)type, c = partyId, p = SocialTypes.PrependReturn(SocialType.PLAYER, pixId), m = SocialTypes.PrependReturn(SocialType.PLAYER, memberId) };
            DoKickUserFromParty willCompleteLater = new DoKickUserFromParty(req, ServerRespondedToKickUserFromParty);
            
            return true;
        }

        /// <summary>
        /// A request counts as a duplicate only when type, party id and member id all match.
        /// Kicking two members of the same party queues two requests.
        /// </summary>
        public bool AddKickUserFromPartyToQueue(PartyType type, string partyId, string memberId)
        {
            bool queueThisRequest = true;
            for (int i = 0; i < kickUserRequestQueue.Count; i++)
            {
                if (kickUserRequestQueue[i].partyType == type && kickUserRequestQueue[i].partyId == partyId && kickUserRequestQueue[i].memberIdToKick == memberId)
                {
                    queueThisRequest = false;
                    break;
                }
            }

            if (queueThisRequest)
            {
                KickUserRequest req = new KickUserRequest(type, partyId, memberId);
                kickUserRequestQueue.Add(req);
            }

            return queueThisRequest;
        }

        void ServerRespondedToKickUserFromParty(ServerRespondedToKickUserFromPartyRequest resp)
        {
            kickUserFromPartyResponses.Add(resp);
        }

        /// <summary>
        /// On a confirmed kick (Error SUCCESS and Success true), it removes the stripped member id
        /// from the local party of the response's type. The out flag from that removal is not
        /// checked, so SUCCESS is posted even if the member was not found locally.
        /// </summary>
        public bool UpdateKickUserFromParty(UserData user)
        {
            if (kickUserFromPartyResponses.Count > 0)
            {
                //process server responses and store in local variables!
                for (int j = 0; j < kickUserFromPartyResponses.Count; j++)
                {
                    if (kickUserFromPartyResponses[j].Error == ServerCommunicationErrorType.SUCCESS)
                    {
                        if (kickUserFromPartyResponses[j].Success == true)
                        {
                            bool hasSocialPair = false;
                            // MemberPixId comes back with its type prefix, so it is stripped to
                            // match the bare UIDs kept in Partylists.
                            user.Partylists.RemoveThisUserFromSpecificParty(SocialTypes.StripPrepend(kickUserFromPartyResponses[j].MemberPixId), kickUserFromPartyResponses[j].Type, out hasSocialPair);

                            ServerResultsEntry e = new ServerResultsEntry(CurrentServerRequestType.KickPartyUser, ServerCommunicationErrorType.SUCCESS);
                            ServerRequestPublicStatue.serversresults.Add(e);
                        }
                        else
                        {
                            ServerResultsEntry e = new ServerResultsEntry(CurrentServerRequestType.KickPartyUser, ServerCommunicationErrorType.UnknownError);
                            ServerRequestPublicStatue.serversresults.Add(e);
                        }
                    }
                    else
                    {
                        ServerResultsEntry e = new ServerResultsEntry(CurrentServerRequestType.KickPartyUser, ServerCommunicationErrorType.UnknownError);
                        ServerRequestPublicStatue.serversresults.Add(e);
                    }
                }

                kickUserFromPartyResponses.Clear();
                return true;
            }
            return false;
        }

        public bool HasPendingKickUserFromPartyRequests()
        {
            return (kickUserRequestQueue.Count > 0);
        }

        /// <summary>
        /// Oldest first; it throws on an empty queue, so call HasPendingKickUserFromPartyRequests
        /// before this.
        /// </summary>
        public KickUserRequest GetPendingKickUserRequest()
        {
            KickUserRequest request = kickUserRequestQueue[0];
            kickUserRequestQueue.RemoveAt(0);

            return request;
        }
        
        #endregion

        //UPDATE_USER_ROLE
        #region
        public bool UpdateUserRole(UserData user, PartyType type, string partyId, string memberId, string pixId, PartyUserRole role)
        {
            // Sends the type as t, the party id as c, the target member as m and the acting player
            // as p, both prefixed, and the role as an int in r. It always returns true.
            UpdateUserRole req = new UpdateUserRole { t = (int)type, c = partyId, m = SocialTypes.PrependReturn(SocialType.PLAYER, memberId), p = SocialTypes.PrependReturn(SocialType.PLAYER, pixId), r = (int)role };
            DoUpdateUserRole willCompleteLater = new DoUpdateUserRole(req, ServerRespondedToUpdateUserRole);

            //takes a call back as well
            return true;
        }

        /// <summary>
        /// A request counts as a duplicate only when all four fields match. The same member with a
        /// different role queues a second request, and both are sent in order.
        /// </summary>
        public bool AddUpdateUserRoleToQueue(PartyType type, string partyId, string memberid, PartyUserRole role)
        {
            bool queueThisRequest = true;
            for (int i = 0; i < updateUserRoleRequestQueue.Count; i++)
            {
                if (updateUserRoleRequestQueue[i].partyType == type && updateUserRoleRequestQueue[i].partyId == partyId && updateUserRoleRequestQueue[i].memberId == memberid && updateUserRoleRequestQueue[i].role == role)
                {
                    queueThisRequest = false;
                    break;
                }
            }

            if (queueThisRequest)
            {
                UpdateUserRoleRequest req = new UpdateUserRoleRequest(type, partyId, memberid, role);
                updateUserRoleRequestQueue.Add(req);
            }

            return queueThisRequest;
        }

        void ServerRespondedToUpdateUserRole(ServerRespondedToUpdateUserRoleRequest resp)
        {
            updateUserRoleResponses.Add(resp);
        }

        /// <summary>
        /// For each successful response, it applies the returned role to the stripped member id in
        /// the local party of that type and posts PromotePartyUser SUCCESS. A failed response posts
        /// UnknownError.
        /// </summary>
        public bool UpdateUpdateUserRole(UserData user)
        {
            if (updateUserRoleResponses.Count > 0)
            {
                //process server responses and store in local variables!
                for (int j = 0; j < updateUserRoleResponses.Count; j++)
                {
                    if (updateUserRoleResponses[j].Error == ServerCommunicationErrorType.SUCCESS)
                    {
                        PartyUserRole roleRetrieved = PartyUserRole.NOT_ASSIGNED;
                        // Only ADMIN is kept as it is; every other returned role, NOT_ASSIGNED
                        // included, is stored locally as LEADER.
                        if (updateUserRoleResponses[j].Role == PartyUserRole.ADMIN)
                        {
                            roleRetrieved = PartyUserRole.ADMIN;
                        }
                        else
                        {
                            roleRetrieved = PartyUserRole.LEADER;
                        }

                        // The bool result of UpdatePartyUserRole is not checked, so SUCCESS is
                        // posted even when the local update reports false.
                        bool b = user.Partylists.UpdatePartyUserRole(updateUserRoleResponses[j].Type, user.connectedPlayers, SocialTypes.StripPrepend(updateUserRoleResponses[j].MemberPixId), roleRetrieved);

                        ServerResultsEntry e = new ServerResultsEntry(CurrentServerRequestType.PromotePartyUser, ServerCommunicationErrorType.SUCCESS);
                        ServerRequestPublicStatue.serversresults.Add(e);
                    }
                    else
                    {
                        ServerResultsEntry e = new ServerResultsEntry(CurrentServerRequestType.PromotePartyUser, ServerCommunicationErrorType.UnknownError);
                        ServerRequestPublicStatue.serversresults.Add(e);
                    }
                }

                updateUserRoleResponses.Clear();
                return true;
            }
            return false;
        }

        public bool HasPendingUpdateUserRoleRequests()
        {
            return (updateUserRoleRequestQueue.Count > 0);
        }

        public UpdateUserRoleRequest GetPendingUpdateUserRoleRequest()
        {
            // Oldest first; it throws ArgumentOutOfRangeException on an empty queue.
            UpdateUserRoleRequest request = updateUserRoleRequestQueue[0];
            updateUserRoleRequestQueue.RemoveAt(0);

            return request;
        }
        #endregion

        //CHANGE_PARTY_NAME
        #region
        public bool ChangePartyName(PartyType type, string partyId, string partyName, string pixId)
        {
            // Here the acting player's prefixed id goes in m, not in p as in the other requests.
            // The new name goes in n and the party id in c. It always returns true.
            ChangePartyName req = new ChangePartyName { t = (int)type, n = partyName, c = partyId, m = SocialTypes.PrependReturn(SocialType.PLAYER, pixId) };
            DoChangePartyName willCompleteLater = new DoChangePartyName(req, ServerRespondedToChangePartyName);

            //takes a call back as well
            return true;
        }

        /// <summary>
        /// A request counts as a duplicate only when party id, type and new name all match. A
        /// different new name for the same party is queued behind the first, and the names reach
        /// the server in queue order.
        /// </summary>
        public bool AddChangePartyNameRequestToQueue(PartyType type, string partyId, string partyName)
        {
            bool queueThisRequest = true;
            for (int i = 0; i < changePartyNameRequestQueue.Count; i++)
            {
                if (changePartyNameRequestQueue[i].partyId == partyId && changePartyNameRequestQueue[i].partyType == type && changePartyNameRequestQueue[i].partyName == partyName)
                {
                    queueThisRequest = false;
                    break;
                }
            }

            if (queueThisRequest)
            {
                ChangePartyNameRequest req = new ChangePartyNameRequest(type, partyId, partyName);
                changePartyNameRequestQueue.Add(req);
            }

            return queueThisRequest;
        }

        void ServerRespondedToChangePartyName(ServerRespondedToChangePartyNameRequest resp)
        {
            changePartyNameResponses.Add(resp);
        }

        /// <summary>
        /// On a confirmed rename (Error SUCCESS and Success true), it renames the local clan of
        /// that type to the returned PartyName and posts SUCCESS. The bool result of ChangeClanName
        /// is not checked. Other cases post UnknownError.
        /// </summary>
        public bool UpdateChangePartyName(UserData user)
        {
            if (changePartyNameResponses.Count > 0)
            {
                //process server responses and store in local variables!
                for (int j = 0; j < changePartyNameResponses.Count; j++)
                {
                    if (changePartyNameResponses[j].Error == ServerCommunicationErrorType.SUCCESS)
                    {
                        if (changePartyNameResponses[j].Success == true)
                        {
                            bool b = user.Partylists.ChangeClanName(changePartyNameResponses[j].Type, changePartyNameResponses[j].PartyName);
                            ServerResultsEntry e = new ServerResultsEntry(CurrentServerRequestType.ChangePartyName, ServerCommunicationErrorType.SUCCESS);
                            ServerRequestPublicStatue.serversresults.Add(e);
                        }
                        else
                        {
                            ServerResultsEntry e = new ServerResultsEntry(CurrentServerRequestType.ChangePartyName, ServerCommunicationErrorType.UnknownError);
                            ServerRequestPublicStatue.serversresults.Add(e);
                        }
                    }
                    else
                    {
                        ServerResultsEntry e = new ServerResultsEntry(CurrentServerRequestType.ChangePartyName, ServerCommunicationErrorType.UnknownError);
                        ServerRequestPublicStatue.serversresults.Add(e);
                    }
                }

                // Set for every processed batch, failed ones included, before the list is cleared.
                user.ThisUserWantsToSave = true;
                changePartyNameResponses.Clear();
                return true;
            }
            return false;
        }

        public bool HasPendingChangePartyNameRequests()
        {
            return (changePartyNameRequestQueue.Count > 0);
        }

        public ChangePartyNameRequest GetPendingChangePartyNameRequest()
        {
            // Oldest first; it throws on an empty queue, so check
            // HasPendingChangePartyNameRequests first.
            ChangePartyNameRequest request = changePartyNameRequestQueue[0];
            changePartyNameRequestQueue.RemoveAt(0);

            return request;
        }
        #endregion
    }

    /// <summary>
    /// Pairs a party type with a party id. The get-party queue in this class stores bare PartyType
    /// values instead.
    /// </summary>
    class GetPartyRequest
    {
        public PartyType partyTypeRequested;
        public string partyIdRequested;

        public GetPartyRequest(PartyType type, string partyId)
        {
            partyTypeRequested = type;
            partyIdRequested = partyId;
        }
    }

    /// <summary>
    /// Queued create request. AddCreatePartyRequestToQueue reads partyTypeToCreate for its
    /// duplicate check, and GetPendingCreatePartyRequest hands the whole object back.
    /// </summary>
    class CreatePartyRequest
    {
        public PartyType partyTypeToCreate;
        public string partyNameToCreate;

        public CreatePartyRequest(PartyType type, string partyName)
        {
            partyTypeToCreate = type;
            partyNameToCreate = partyName;
        }
    }

    /// <summary>
    /// Queued search. Only partyTypeToFind takes part in the duplicate check; partyIdToFind is
    /// carried along for the send.
    /// </summary>
    class FindPartyByIdRequest
    {
        public PartyType partyTypeToFind;
        public string partyIdToFind;
        public FindPartyByIdRequest(PartyType type, string partyId)
        {
            partyTypeToFind = type;
            partyIdToFind = partyId;
        }
    }

    /// <summary>
    /// Queued join. Only partyTypeToJoin takes part in the duplicate check, so the id of a second
    /// join for the same type is never stored.
    /// </summary>
    class JoinPartyRequest
    {
        public PartyType partyTypeToJoin;
        public string partyIdToJoin;

        public JoinPartyRequest(PartyType type, string partyId)
        {
            partyTypeToJoin = type;
            partyIdToJoin = partyId;
        }
    }

    /// <summary>
    /// Queued exit. Only partyTypeToExit takes part in the duplicate check.
    /// </summary>
    class ExitPartyRequest
    {
        public PartyType partyTypeToExit;
        public string partyIdToExit;

        public ExitPartyRequest(PartyType type, string partyId)
        {
            partyTypeToExit = type;
            partyIdToExit = partyId;
        }
    }

    /// <summary>
    /// Queued kick. All three fields take part in the duplicate check in
    /// AddKickUserFromPartyToQueue.
    /// </summary>
    class KickUserRequest
    {
        public PartyType partyType;
        public string partyId;
        public string memberIdToKick;

        public KickUserRequest(PartyType type, string partyUID, string memberId)
        {
            partyType = type;
            partyId = partyUID;
            memberIdToKick = memberId;
        }
    }


    /// <summary>
    /// Queued role change. All four fields, the role included, take part in the duplicate check in
    /// AddUpdateUserRoleToQueue.
    /// </summary>
    class UpdateUserRoleRequest
    {
        public PartyType partyType;
        public string partyId;
        public string memberId;
        public PartyUserRole role;

        public UpdateUserRoleRequest(PartyType type, string partyUID, string memberUID, PartyUserRole roleToUpdate)
        {
            partyType = type;
            partyId = partyUID;
            memberId = memberUID;
            role = roleToUpdate;
        }
    }

    /// <summary>
    /// Queued rename. The id, type and new name all take part in the duplicate check in
    /// AddChangePartyNameRequestToQueue.
    /// </summary>
    class ChangePartyNameRequest
    {
        public PartyType partyType;
        public string partyId;
        public string partyName;

        public ChangePartyNameRequest(PartyType type, string partyUID, string newName)
        {
            partyType = type;
            partyId = partyUID;
            partyName = newName;
        }
    }
}
