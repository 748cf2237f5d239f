// Stand-in for the game's server (see StandInGameServer.cs): its memory, and its answer to every
// request class that 002 and 006 send, worked out from the request and what earlier requests left.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Spring.Comms;
using Spring.Comms.Core.GameEvents;
using Spring.Comms.Errors;
using Spring.DataBinding;
using Spring.DataBinding.Data;

namespace GameServer
{
    /// <summary>
    /// Accounts made by Sub_Login, display names, friend codes, friends lists, parties, inboxes,
    /// cloud saves, the leaderboard and game events, all in memory. Player ids are kept with their
    /// "PIX|" prefix whichever form a request uses; sub-account ids as sent ("FAC|…", "DND|…").
    /// A request that fails answers an ErrorDataPacket whose head is the one its caller checks.
    /// </summary>
    public class GameStore
    {
        public const string UNKNOWN_REQUEST = "UNKNOWN REQUEST";
        public const string NO_SESSION = "NO SESSION";
        public const string BAD_REQUEST = "BAD REQUEST";
        public const string NOT_FOUND = "NOT FOUND";
        public const string FRIEND_CODE_NOT_FOUND = "FRIEND CODE NOT FOUND";
        public const string NO_CLOUD_SAVE = "NO CLOUD SAVE";

        /// <summary>
        /// How long an event runs from the moment the server first hears of it.
        /// </summary>
        const int EventDays = 7;

        class Account
        {
            public string PixID;
            public string Token;
            public string Name = "";
            public string FriendCode;
            public string GhostedTo;
            // The ids of the players a friend request relayed through the inbox made friends.
            public HashSet<string> Friends = new HashSet<string>();
            // Sub-account id → its access token.
            public Dictionary<string, string> SubAccounts = new Dictionary<string, string>();
        }

        class Party
        {
            public string ID;
            public PartyType Type;
            public string Name;
            public List<string> Members = new List<string>();
            // The PartyUserRole ints, parallel to Members.
            public List<int> Roles = new List<int>();
        }

        class GameEvent
        {
            public string[] Meta;
            public Dictionary<string, LBE_Packet> Players = new Dictionary<string, LBE_Packet>();
            public Dictionary<string, LBE_Packet> Clans = new Dictionary<string, LBE_Packet>();
        }

        Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
        Dictionary<string, Account> AccountsBySubAccount = new Dictionary<string, Account>();
        Dictionary<string, Account> AccountsByFriendCode = new Dictionary<string, Account>();
        List<Party> Parties = new List<Party>();
        Dictionary<string, List<PixPackage>> Inboxes = new Dictionary<string, List<PixPackage>>();
        // socialtype + "/" + pix id → the save.
        Dictionary<string, string> CloudSaves = new Dictionary<string, string>();
        Dictionary<string, BaseBoardEntry> Leaderboard = new Dictionary<string, BaseBoardEntry>();
        Dictionary<string, GameEvent> Events = new Dictionary<string, GameEvent>();
        // Event ids in the order the server heard of them: an event's version is its place, from 1.
        List<string> EventIDs = new List<string>();
        // Event id → the clan party type of a clan event; every other event has None.
        Dictionary<string, PartyType> ClanEvents = new Dictionary<string, PartyType>();

        // Request class name → deserialize, answer, serialize.
        Dictionary<string, Func<byte[], byte[]>> Answers = new Dictionary<string, Func<byte[], byte[]>>();

        /// <summary>
        /// inClanEvents lists the clan events as "eventid=PartyType" pairs joined by ',' (the party
        /// type by name or number, e.g. "clan-cup=DIF_Clan"); null or empty, there are none.
        /// </summary>
        public GameStore(string inClanEvents = null)
        {
            foreach (string clanEvent in (inClanEvents ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] pair = clanEvent.Split('=');
                ClanEvents[pair[0].Trim()] = (PartyType)Enum.Parse(typeof(PartyType), pair[1].Trim());
            }
            Answer<Sub_Login, Sub_LoginResponse>(SubLogin);
            Answer<IAP_GoogleCheck, IAP_GoogleCheckResponse>(GoogleCheck);
            Answer<GetName, GetNameResponse>(GetName);
            Answer<UpdateName, UpdateNameResponse>(UpdateName);
            Answer<GetOwnFriendCode, GetOwnFriendCodeResponse>(GetOwnFriendCode);
            Answer<GetFriendFromCode, FriendFromCodeResponse>(GetFriendFromCode);
            Answer<GetFriends, GetFriendsResponse>(GetFriends);
            Answer<GetPixIDFromSubAccount, GetPixIDFromSubAccountResponse>(GetPixIDFromSubAccount);
            Answer<GhostAccount, GhostAccountResponse>(GhostAccount);
            Answer<GetAccount, GetAccountResponse>(GetAccount);
            Answer<AddOrUpdateLeaderboard, AddOrUpdateLeaderboardResponse>(AddOrUpdateLeaderboard);
            Answer<GetLeaderboard, GetLeaderboardResponse>(GetLeaderboard);
            Answer<CreateParty, CreatePartyResponse>(CreateParty);
            Answer<FindPartyById, FindPartyByIdResponse>(FindPartyById);
            Answer<JoinParty, JoinPartyResponse>(JoinParty);
            Answer<GetParty, GetPartyResponse>(GetParty);
            Answer<ExitParty, ExitPartyResponse>(ExitParty);
            Answer<KickUserFromParty, KickUserFromPartyResponse>(KickUserFromParty);
            Answer<UpdateUserRole, UpdateUserRoleResponse>(UpdateUserRole);
            Answer<ChangePartyName, ChangePartyNameResponse>(ChangePartyName);
            Answer<GetListOfParties, GetListOfPartiesResponse>(GetListOfParties);
            Answer<PushToInbox, PushToInboxResponse>(PushToInbox);
            Answer<GetInbox, GetInboxResponse>(GetInbox);
            Answer<CloudSaveOnServer, CloudSaveOnServerResponse>(CloudSaveOnServer);
            Answer<GetCloudSaveFromServer, GetCloudSaveFromServerResponse>(GetCloudSaveFromServer);
            Answer<DeleteFromServer, DeleteFromServerResponse>(DeleteFromServer);
            Answer<Set_GameEventSubmitEventRequest, Set_GameEventSubmitEventRequest_Response>(SubmitEventScore);
            Answer<Get_GameEventLeaderBoard, Get_GameEventLeaderBoard_Response>(GetEventLeaderBoard);
            Answer<Get_GameEventGetEventMetaFromEventID, Get_GameEventGetEventMetaFromEventID_Response>(GetEventMeta);
            Answer<Get_GameEventGetAllEventsIDsFromVersion, GameEvents_GetGameEventIDsFromCurrentVersion_Response>(GetEventIDs);
        }

        void Answer<REQ, RETURN>(Func<REQ, RETURN> inAnswer)
            where REQ : BaseSerializableData
            where RETURN : BaseSerializableData
        {
            Answers[typeof(REQ).Name] = delegate (byte[] inData)
            {
                return StandInGameServer.Serialize<RETURN>(inAnswer(StandInGameServer.Deserialize<REQ>(inData)));
            };
        }

        /// <summary>
        /// The serialized answer to the request of that class name; throws ErrorDataPacketException
        /// with the error to send.
        /// </summary>
        public byte[] Answer(string inRequestType, byte[] inData)
        {
            Func<byte[], byte[]> answer;
            if (!Answers.TryGetValue(inRequestType, out answer))
            {
                throw Error(UNKNOWN_REQUEST, inRequestType);
            }
            lock (Answers)
            {
                return answer(inData);
            }
        }

        static ErrorDataPacketException Error(string inHead, string inBody)
        {
            ErrorDataPacket edp = new ErrorDataPacket();
            edp.MsgHeadStacks.Add(inHead);
            edp.MsgBodyStacks.Add(inBody);
            return new ErrorDataPacketException(edp);
        }

        static string Pix(string inID)
        {
            return SocialTypes.PrependReturn(SocialType.Selvanex, inID);
        }

        static string NewID()
        {
            return Guid.NewGuid().ToString("N");
        }

        Account FindAccount(string inPixID, bool inMustExist = true)
        {
            Account account;
            if (!Accounts.TryGetValue(Pix(inPixID), out account) && inMustExist)
            {
                throw Error(NOT_FOUND, inPixID);
            }
            return account;
        }

        Account NewAccount()
        {
            Account account = new Account();
            account.PixID = Pix(NewID());
            account.Token = NewID();
            do
            {
                account.FriendCode = NewID().Substring(0, 8).ToUpperInvariant();
            }
            while (AccountsByFriendCode.ContainsKey(account.FriendCode));
            Accounts[account.PixID] = account;
            AccountsByFriendCode[account.FriendCode] = account;
            return account;
        }

        #region Accounts, names and friends

        /// <summary>
        /// Logs in with a sub-account, or links it: to the account PIXID names, else to the account
        /// it is already linked to, else to a new account (NEW). SubAccID of the player's own
        /// account ("PIX|…") logs in with the token the server gave it. The answer lists the account
        /// id and then its sub-accounts, with their tokens, each joined by ':'.
        /// </summary>
        Sub_LoginResponse SubLogin(Sub_Login inRequest)
        {
            Account account = null;
            if (!string.IsNullOrEmpty(inRequest.PIXID) && !Accounts.TryGetValue(Pix(inRequest.PIXID), out account))
            {
                throw Error(LoginError.GAME_PIX_ID_NOT_THERE, inRequest.PIXID);
            }

            Account owner;
            bool ownAccount = SocialTypes.GetSocialTypeFromID(inRequest.SubAccID) == SocialType.Selvanex;
            if (ownAccount)
            {
                if (!Accounts.TryGetValue(inRequest.SubAccID, out owner))
                {
                    throw Error(LoginError.PIX_NO_SUB_ACCOUNT, inRequest.SubAccID);
                }
                if (owner.Token != inRequest.ATokenID)
                {
                    throw Error(LoginError.PIX_ACCES_TOKEN_WRONG, inRequest.SubAccID);
                }
            }
            else
            {
                AccountsBySubAccount.TryGetValue(inRequest.SubAccID, out owner);
            }
            if (account != null && owner != null && account != owner)
            {
                throw Error(ConflictHead((SocialType)inRequest.SType), inRequest.SubAccID);
            }

            Sub_LoginResponse response = new Sub_LoginResponse();
            response.SType = inRequest.SType;
            response.NEW = account == null && owner == null;
            account = account ?? owner ?? NewAccount();
            if (!ownAccount)
            {
                account.SubAccounts[inRequest.SubAccID] = inRequest.ATokenID;
                AccountsBySubAccount[inRequest.SubAccID] = account;
            }

            response.PIXID = string.Join(":", new[] { account.PixID }.Concat(account.SubAccounts.Keys));
            response.ATOK = string.Join(":", new[] { account.Token }.Concat(account.SubAccounts.Values));
            return response;
        }

        static string ConflictHead(SocialType inSocialType)
        {
            switch (inSocialType)
            {
                case SocialType.Facebook:
                    return LoginError.FACEBOOK_PIX_ID_CONFLICT;
                case SocialType.GooglePlayServices:
                    return LoginError.GOOGLE_PIX_ID_CONFLICT;
                default:
                    return LoginError.GAME_PIX_ID_CONFLICT;
            }
        }

        /// <summary>
        /// Billing here is unpaid, so no receipt is valid.
        /// </summary>
        IAP_GoogleCheckResponse GoogleCheck(IAP_GoogleCheck inRequest)
        {
            IAP_GoogleCheckResponse response = new IAP_GoogleCheckResponse();
            response.SUCCED = false;
            return response;
        }

        /// <summary>
        /// A ghosted account answers PIX_ID_GHOSTED with the id it became; an account with no name
        /// yet answers NOT FOUND, as an unknown one does.
        /// </summary>
        GetNameResponse GetName(GetName inRequest)
        {
            Account account = FindAccount(inRequest.p);
            if (account.GhostedTo != null)
            {
                throw Error(RequestError.PIX_ID_GHOSTED, account.GhostedTo);
            }
            if (string.IsNullOrEmpty(account.Name))
            {
                throw Error(NOT_FOUND, inRequest.p);
            }
            GetNameResponse response = new GetNameResponse();
            response.n = account.Name;
            return response;
        }

        UpdateNameResponse UpdateName(UpdateName inRequest)
        {
            Account account = FindAccount(inRequest.i, false);
            if (account != null)
            {
                account.Name = inRequest.n;
            }
            UpdateNameResponse response = new UpdateNameResponse();
            response.s = account != null;
            return response;
        }

        GetOwnFriendCodeResponse GetOwnFriendCode(GetOwnFriendCode inRequest)
        {
            GetOwnFriendCodeResponse response = new GetOwnFriendCodeResponse();
            response.f = FindAccount(inRequest.i).FriendCode;
            return response;
        }

        FriendFromCodeResponse GetFriendFromCode(GetFriendFromCode inRequest)
        {
            Account account;
            if (!AccountsByFriendCode.TryGetValue(inRequest.f, out account))
            {
                throw Error(FRIEND_CODE_NOT_FOUND, inRequest.f);
            }
            FriendFromCodeResponse response = new FriendFromCodeResponse();
            response.d = account.Name;
            response.p = account.PixID;
            return response;
        }

        /// <summary>
        /// A player's friends are those the messages relayed through the inbox made friends.
        /// </summary>
        GetFriendsResponse GetFriends(GetFriends inRequest)
        {
            Account account = FindAccount(inRequest.p, false);
            GetFriendsResponse response = new GetFriendsResponse();
            response.i = account != null ? account.Friends.ToList() : new List<string>();
            response.n = response.i.Select(x => Accounts[x].Name).ToList();
            return response;
        }

        GetPixIDFromSubAccountResponse GetPixIDFromSubAccount(GetPixIDFromSubAccount inRequest)
        {
            Account account;
            if (!AccountsBySubAccount.TryGetValue(inRequest.i, out account))
            {
                throw Error(NOT_FOUND, inRequest.i);
            }
            GetPixIDFromSubAccountResponse response = new GetPixIDFromSubAccountResponse();
            response.p = account.PixID;
            return response;
        }

        /// <summary>
        /// The old account o becomes a ghost of n: asked for its name, it answers PIX_ID_GHOSTED.
        /// </summary>
        GhostAccountResponse GhostAccount(GhostAccount inRequest)
        {
            Account oldAccount = FindAccount(inRequest.o, false);
            Account newAccount = FindAccount(inRequest.n, false);
            GhostAccountResponse response = new GhostAccountResponse();
            response.s = oldAccount != null && newAccount != null && oldAccount != newAccount;
            if (response.s)
            {
                oldAccount.GhostedTo = newAccount.PixID;
            }
            return response;
        }

        /// <summary>
        /// The account's sub-account of social type s.
        /// </summary>
        GetAccountResponse GetAccount(GetAccount inRequest)
        {
            string subAccountID = FindAccount(inRequest.p).SubAccounts.Keys.FirstOrDefault(x => (int)SocialTypes.GetSocialTypeFromID(x) == inRequest.s);
            if (subAccountID == null)
            {
                throw Error(NOT_FOUND, inRequest.p);
            }
            GetAccountResponse response = new GetAccountResponse();
            response.i = subAccountID;
            return response;
        }

        #endregion

        #region Leaderboard

        AddOrUpdateLeaderboardResponse AddOrUpdateLeaderboard(AddOrUpdateLeaderboard inRequest)
        {
            BaseBoardEntry entry = new BaseBoardEntry();
            entry.id = inRequest.i;
            entry.name = inRequest.n;
            entry.score = inRequest.s;
            entry.cs = inRequest.c;
            Leaderboard[inRequest.i] = entry;

            AddOrUpdateLeaderboardResponse response = new AddOrUpdateLeaderboardResponse();
            response.s = true;
            return response;
        }

        /// <summary>
        /// Ranked by score, best first, from 1. Friends: the entries of i and of the ids in g;
        /// otherwise n entries from place s.
        /// </summary>
        GetLeaderboardResponse GetLeaderboard(GetLeaderboard inRequest)
        {
            List<BaseBoardEntry> ranked = Leaderboard.Values.OrderByDescending(x => x.score).Select((x, index) => new BaseBoardEntry(x) { rank = index + 1 }).ToList();
            GetLeaderboardResponse response = new GetLeaderboardResponse();
            if (inRequest.t == LeaderboardType.Friends)
            {
                response.e = ranked.Where(x => x.id == inRequest.i || inRequest.g.Contains(x.id)).ToList();
            }
            else
            {
                response.e = ranked.Skip(inRequest.s).Take(inRequest.n).ToList();
            }
            return response;
        }

        #endregion

        #region Parties

        Party FindParty(int inType, string inPartyID)
        {
            return Parties.Find(x => (int)x.Type == inType && x.ID == inPartyID);
        }

        Party PartyOf(string inPixID, int inType)
        {
            return Parties.Find(x => (int)x.Type == inType && x.Members.Contains(inPixID));
        }

        /// <summary>
        /// The member's PartyUserRole, None if not a member.
        /// </summary>
        static int RoleOf(Party inParty, string inPixID)
        {
            int index = inParty == null ? -1 : inParty.Members.IndexOf(inPixID);
            return index < 0 ? (int)PartyUserRole.None : inParty.Roles[index];
        }

        /// <summary>
        /// One party of each type per player; its creator leads it.
        /// </summary>
        CreatePartyResponse CreateParty(CreateParty inRequest)
        {
            string pixID = Pix(inRequest.p);
            CreatePartyResponse response = new CreatePartyResponse();
            response.s = PartyOf(pixID, inRequest.t) == null;
            response.c = "";
            response.n = "";
            if (response.s)
            {
                Party party = new Party();
                party.Type = (PartyType)inRequest.t;
                party.ID = PartyTypes.PrependReturn(party.Type, NewID());
                party.Name = inRequest.n;
                party.Members.Add(pixID);
                party.Roles.Add((int)PartyUserRole.Leader);
                Parties.Add(party);
                response.c = party.ID;
                response.n = party.Name;
            }
            return response;
        }

        /// <summary>
        /// f: the party exists; e: u is in it; i: its member count.
        /// </summary>
        FindPartyByIdResponse FindPartyById(FindPartyById inRequest)
        {
            Party party = FindParty(inRequest.t, inRequest.p);
            FindPartyByIdResponse response = new FindPartyByIdResponse();
            response.f = party != null;
            response.e = RoleOf(party, Pix(inRequest.u)) != (int)PartyUserRole.None;
            response.c = party != null ? party.ID : "";
            response.n = party != null ? party.Name : "";
            response.i = party != null ? party.Members.Count : 0;
            return response;
        }

        /// <summary>
        /// Joins as a Member while the party has room (PartyTypes.GetDefaultPartyLimit) and the
        /// player is in no other party of its type.
        /// </summary>
        JoinPartyResponse JoinParty(JoinParty inRequest)
        {
            string pixID = Pix(inRequest.p);
            Party party = FindParty(inRequest.t, inRequest.c);
            JoinPartyResponse response = new JoinPartyResponse();
            response.s = party != null && PartyOf(pixID, inRequest.t) == null && party.Members.Count < PartyTypes.GetDefaultPartyLimit(party.Type);
            if (response.s)
            {
                party.Members.Add(pixID);
                party.Roles.Add((int)PartyUserRole.Member);
            }
            response.c = party != null ? party.ID : "";
            response.n = party != null ? party.Name : "";
            response.mp = party != null ? new List<string>(party.Members) : new List<string>();
            response.mr = party != null ? new List<int>(party.Roles) : new List<int>();
            return response;
        }

        GetPartyResponse GetParty(GetParty inRequest)
        {
            Party party = PartyOf(Pix(inRequest.p), inRequest.t);
            GetPartyResponse response = new GetPartyResponse();
            response.f = party != null;
            response.c = party != null ? party.ID : "";
            response.n = party != null ? party.Name : "";
            response.mp = party != null ? new List<string>(party.Members) : new List<string>();
            response.mr = party != null ? new List<int>(party.Roles) : new List<int>();
            return response;
        }

        /// <summary>
        /// The last to leave ends the party; a leader who leaves hands the lead to the longest
        /// standing member.
        /// </summary>
        ExitPartyResponse ExitParty(ExitParty inRequest)
        {
            Party party = FindParty(inRequest.t, inRequest.c);
            ExitPartyResponse response = new ExitPartyResponse();
            response.s = RemoveMember(party, Pix(inRequest.p));
            if (response.s && party.Members.Count == 0)
            {
                Parties.Remove(party);
            }
            else if (response.s && !party.Roles.Contains((int)PartyUserRole.Leader))
            {
                party.Roles[0] = (int)PartyUserRole.Leader;
            }
            return response;
        }

        static bool RemoveMember(Party inParty, string inPixID)
        {
            int index = inParty == null ? -1 : inParty.Members.IndexOf(inPixID);
            if (index >= 0)
            {
                inParty.Members.RemoveAt(index);
                inParty.Roles.RemoveAt(index);
            }
            return index >= 0;
        }

        /// <summary>
        /// p may remove m only from a lower role.
        /// </summary>
        KickUserFromPartyResponse KickUserFromParty(KickUserFromParty inRequest)
        {
            Party party = FindParty(inRequest.t, inRequest.c);
            string memberID = Pix(inRequest.m);
            KickUserFromPartyResponse response = new KickUserFromPartyResponse();
            response.s = RoleOf(party, Pix(inRequest.p)) > RoleOf(party, memberID) && RemoveMember(party, memberID);
            return response;
        }

        /// <summary>
        /// p may give m, of a lower role, any role up to its own; making m Leader hands over the
        /// lead, and p becomes an Admin (PartyManager does the same on its side).
        /// </summary>
        UpdateUserRoleResponse UpdateUserRole(UpdateUserRole inRequest)
        {
            Party party = FindParty(inRequest.t, inRequest.c);
            string pixID = Pix(inRequest.p);
            string memberID = Pix(inRequest.m);
            int role = RoleOf(party, pixID);
            UpdateUserRoleResponse response = new UpdateUserRoleResponse();
            response.s = RoleOf(party, memberID) != (int)PartyUserRole.None && role > RoleOf(party, memberID)
                && inRequest.r >= (int)PartyUserRole.Member && inRequest.r <= role;
            if (response.s)
            {
                party.Roles[party.Members.IndexOf(memberID)] = inRequest.r;
                if (inRequest.r == (int)PartyUserRole.Leader)
                {
                    party.Roles[party.Members.IndexOf(pixID)] = (int)PartyUserRole.Admin;
                }
            }
            return response;
        }

        /// <summary>
        /// Only an Admin or the Leader, m, may rename the party.
        /// </summary>
        ChangePartyNameResponse ChangePartyName(ChangePartyName inRequest)
        {
            Party party = FindParty(inRequest.t, inRequest.c);
            ChangePartyNameResponse response = new ChangePartyNameResponse();
            response.s = RoleOf(party, Pix(inRequest.m)) >= (int)PartyUserRole.Admin;
            if (response.s)
            {
                party.Name = inRequest.n;
            }
            return response;
        }

        /// <summary>
        /// The first n clans (every party but friends lists): ids, names, leaders, member counts.
        /// </summary>
        GetListOfPartiesResponse GetListOfParties(GetListOfParties inRequest)
        {
            List<Party> clans = Parties.Where(x => x.Type != PartyType.FriendsList).Take(inRequest.n).ToList();
            GetListOfPartiesResponse response = new GetListOfPartiesResponse();
            response.c = clans.Select(x => x.ID).ToList();
            response.n = clans.Select(x => x.Name).ToList();
            response.l = clans.Select(x => x.Members[x.Roles.IndexOf((int)PartyUserRole.Leader)]).ToList();
            response.m = clans.Select(x => x.Members.Count).ToList();
            return response;
        }

        #endregion

        #region Inbox and cloud saves

        List<PixPackage> Inbox(string inPixID)
        {
            List<PixPackage> inbox;
            if (!Inboxes.TryGetValue(Pix(inPixID), out inbox))
            {
                inbox = new List<PixPackage>();
                Inboxes[Pix(inPixID)] = inbox;
            }
            return inbox;
        }

        /// <summary>
        /// A friend request (PT "Friend") from the sender SID to the receiver r makes them friends;
        /// a removal ("FrndRemove") ends it.
        /// </summary>
        PushToInboxResponse PushToInbox(PushToInbox inRequest)
        {
            Inbox(inRequest.r).Add(inRequest.p);
            Account sender = FindAccount(inRequest.p.SID, false);
            Account receiver = FindAccount(inRequest.r, false);
            if (sender != null && receiver != null && inRequest.p.PT == "Friend")
            {
                sender.Friends.Add(receiver.PixID);
                receiver.Friends.Add(sender.PixID);
            }
            else if (sender != null && receiver != null && inRequest.p.PT == "FrndRemove")
            {
                sender.Friends.Remove(receiver.PixID);
                receiver.Friends.Remove(sender.PixID);
            }
            PushToInboxResponse response = new PushToInboxResponse();
            response.s = true;
            return response;
        }

        /// <summary>
        /// Drops the messages whose ids (PPID) r lists, then answers the rest, oldest first.
        /// </summary>
        GetInboxResponse GetInbox(GetInbox inRequest)
        {
            List<PixPackage> inbox = Inbox(inRequest.i);
            inbox.RemoveAll(x => inRequest.r.Contains(x.PPID));
            GetInboxResponse response = new GetInboxResponse();
            response.p.AddRange(inbox);
            return response;
        }

        static string CloudSaveKey(int inSocialType, string inPixID)
        {
            return inSocialType + "/" + Pix(inPixID);
        }

        CloudSaveOnServerResponse CloudSaveOnServer(CloudSaveOnServer inRequest)
        {
            CloudSaves[CloudSaveKey(inRequest.socialtype, inRequest.pixid)] = inRequest.savedata;
            CloudSaveOnServerResponse response = new CloudSaveOnServerResponse();
            response.s = true;
            return response;
        }

        GetCloudSaveFromServerResponse GetCloudSaveFromServer(GetCloudSaveFromServer inRequest)
        {
            string save;
            if (!CloudSaves.TryGetValue(CloudSaveKey(inRequest.socialtype, inRequest.pixid), out save) || string.IsNullOrEmpty(save))
            {
                throw Error(NO_CLOUD_SAVE, inRequest.pixid);
            }
            GetCloudSaveFromServerResponse response = new GetCloudSaveFromServerResponse();
            response.d = save;
            return response;
        }

        /// <summary>
        /// t is 006's TypeOfDeletion: 0 deletes every cloud save of p, 1 unlinks p's sub-account s.
        /// s answers whether anything was deleted.
        /// </summary>
        DeleteFromServerResponse DeleteFromServer(DeleteFromServer inRequest)
        {
            DeleteFromServerResponse response = new DeleteFromServerResponse();
            if (inRequest.t == 0)
            {
                string suffix = "/" + Pix(inRequest.p);
                List<string> saves = CloudSaves.Keys.Where(x => x.EndsWith(suffix, StringComparison.Ordinal)).ToList();
                saves.ForEach(x => CloudSaves.Remove(x));
                response.s = saves.Count > 0;
            }
            else if (inRequest.t == 1)
            {
                Account account = FindAccount(inRequest.p, false);
                response.s = account != null && account.SubAccounts.Remove(inRequest.s) && AccountsBySubAccount.Remove(inRequest.s);
            }
            return response;
        }

        #endregion

        #region Game events

        /// <summary>
        /// Every event id names an event: the server opens it when it first hears of it, for
        /// EventDays, scored by the highest score; a clan event of ClanEvents also by clan.
        /// </summary>
        GameEvent FindEvent(string inEventID)
        {
            GameEvent gameEvent;
            if (!Events.TryGetValue(inEventID, out gameEvent))
            {
                gameEvent = new GameEvent();
                PartyType clan;
                ClanEvents.TryGetValue(inEventID, out clan);
                gameEvent.Meta = EventMeta(inEventID, DateTime.UtcNow, clan);
                Events[inEventID] = gameEvent;
                EventIDs.Add(inEventID);
            }
            return gameEvent;
        }

        /// <summary>
        /// The 42 strings that EventBase.GetEventBaseFromStringArr reads.
        /// </summary>
        static string[] EventMeta(string inEventID, DateTime inStart, PartyType inClan)
        {
            List<string> meta = new List<string>();
            DateTime[] times = { inStart, inStart, inStart.AddDays(EventDays), inStart.AddDays(EventDays + 1) };
            foreach (DateTime time in times)
            {
                meta.AddRange(new[] { time.Year, time.Month, time.Day, time.Hour, time.Minute, time.Second }.Select(x => x.ToString(CultureInfo.InvariantCulture)));
            }
            // EntryTickets, ticketperiod, TicketRefreshAmount, TimeSecondary, PlatformsAvailable,
            // entrygroup, scoretype (highscore), goaltype (NoGoal), eventclan (the clan event's
            // party type, else None); TGTScore, the most a score counts for with NoGoal, leaves
            // every score whole.
            meta.AddRange(Enumerable.Repeat("0", 8));
            meta.Add(((int)inClan).ToString(CultureInfo.InvariantCulture));
            meta.Add(int.MaxValue.ToString(CultureInfo.InvariantCulture));
            // EventUID, EventName, ObjectiveString, IsAPersistentEvent, RewardString,
            // ParticipationRewardString, EventData, Beta.
            meta.AddRange(new[] { inEventID, inEventID, "", "False", "", "", "", "False" });
            return meta.ToArray();
        }

        /// <summary>
        /// Keeps each player's best score; a clan (CID) scores the sum of its players' bests.
        /// Updated: the score is the player's new best.
        /// </summary>
        Set_GameEventSubmitEventRequest_Response SubmitEventScore(Set_GameEventSubmitEventRequest inRequest)
        {
            inRequest.ID = Pix(inRequest.ID);
            GameEvent gameEvent = FindEvent(inRequest.EID);
            LBE_Packet player;
            bool first = !gameEvent.Players.TryGetValue(inRequest.ID, out player);
            if (first)
            {
                player = new LBE_Packet { ID = inRequest.ID, Score = 0, Name = "" };
                gameEvent.Players[inRequest.ID] = player;
            }
            Set_GameEventSubmitEventRequest_Response response = new Set_GameEventSubmitEventRequest_Response();
            response.Updated = first || inRequest.SCORE > player.Score;
            if (response.Updated)
            {
                if (!string.IsNullOrEmpty(inRequest.CID))
                {
                    LBE_Packet clan;
                    if (!gameEvent.Clans.TryGetValue(inRequest.CID, out clan))
                    {
                        Party party = Parties.Find(x => x.ID == inRequest.CID);
                        clan = new LBE_Packet { ID = inRequest.CID, Score = 0, Name = party != null ? party.Name : "" };
                        gameEvent.Clans[inRequest.CID] = clan;
                    }
                    clan.Score += inRequest.SCORE - player.Score;
                }
                player.Score = inRequest.SCORE;
                player.Name = inRequest.UNAME;
            }
            return response;
        }

        /// <summary>
        /// Ranked by score, best first, from 1 (clans if ISCLAN). The entries of IDSTOGET when it
        /// lists any; else, around ID (EVENTLEADERBOARDTYPE.AroundPlayer), NOENT + 1 places above it
        /// and START below; else the entry at place START and NOENT after it (none after it when
        /// NOENT is below 0). NOENT is the last place's offset: 006 sends the places asked for less
        /// one, so asking for none comes as -1.
        /// </summary>
        Get_GameEventLeaderBoard_Response GetEventLeaderBoard(Get_GameEventLeaderBoard inRequest)
        {
            if (!inRequest.ISCLAN)
            {
                inRequest.ID = Pix(inRequest.ID);
                inRequest.IDSTOGET = inRequest.IDSTOGET.Select(Pix).ToArray();
            }
            GameEvent gameEvent = FindEvent(inRequest.EventID);
            List<LBE_Packet> ranked = (inRequest.ISCLAN ? gameEvent.Clans : gameEvent.Players).Values.OrderByDescending(x => x.Score)
                .Select((x, index) => new LBE_Packet { ID = x.ID, Score = x.Score, Name = x.Name, Rank = index + 1 }).ToList();
            IEnumerable<LBE_Packet> entries;
            if (inRequest.IDSTOGET.Length > 0)
            {
                entries = ranked.Where(x => inRequest.IDSTOGET.Contains(x.ID));
            }
            else if (inRequest.LTYPE == (int)EVENTLEADERBOARDTYPE.AroundPlayer)
            {
                int index = ranked.FindIndex(x => x.ID == inRequest.ID);
                int first = Math.Max(0, index - Math.Max(inRequest.NOENT + 1, 0));
                entries = index < 0 ? Enumerable.Empty<LBE_Packet>() : ranked.Skip(first).Take(index + 1 + inRequest.START - first);
            }
            else
            {
                entries = ranked.Skip(inRequest.START).Take(Math.Max(inRequest.NOENT, 0) + 1);
            }
            Get_GameEventLeaderBoard_Response response = new Get_GameEventLeaderBoard_Response();
            response.LBES = entries.ToArray();
            return response;
        }

        Get_GameEventGetEventMetaFromEventID_Response GetEventMeta(Get_GameEventGetEventMetaFromEventID inRequest)
        {
            Get_GameEventGetEventMetaFromEventID_Response response = new Get_GameEventGetEventMetaFromEventID_Response();
            response.SEME = FindEvent(inRequest.ID).Meta;
            return response;
        }

        /// <summary>
        /// The ids of the events after version PVER, and the latest version.
        /// </summary>
        GameEvents_GetGameEventIDsFromCurrentVersion_Response GetEventIDs(Get_GameEventGetAllEventsIDsFromVersion inRequest)
        {
            GameEvents_GetGameEventIDsFromCurrentVersion_Response response = new GameEvents_GetGameEventIDsFromCurrentVersion_Response();
            response.IDS = EventIDs.Skip(Math.Max(inRequest.PVER, 0)).ToArray();
            response.LATESTVER = EventIDs.Count;
            return response;
        }

        #endregion
    }
}
