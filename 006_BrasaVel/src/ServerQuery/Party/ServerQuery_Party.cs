/*
 * Result objects for party and clan server requests, one class for each kind of request. Each
 * passes its error to ServerRespondedToPartyRequestBase, which keeps it in the public Error field.
 * Each sets its own properties only in its constructor, because their setters are private. Lists
 * handed to a constructor are stored as the same references rather than copied, so later changes
 * the caller makes to them show through.
 */
using System;
using Spring.Comms;
using Spring.DataBinding;
using Spring.DataBinding.Data;
using System.Collections.Generic;
using Spring.Comms.Response;
using BrasaVel.Server;
 
namespace BrasaVel.ServerQuery.Party
{
    /// <summary>
    /// Error is a public field, not a property, so unlike the values in the derived classes it can
    /// be changed after construction.
    /// </summary>
    public class ServerRespondedToPartyRequestBase
    {
        public ServerRequestErrorType Error;
        public ServerRespondedToPartyRequestBase(ServerRequestErrorType _Error)
        {
            Error = _Error;
        }
    }

    public class ServerRespondedToCreatePartyRequest : ServerRespondedToPartyRequestBase
    {
        public PartyType Type { get; private set; }
        public string ClanName { get; private set; }
        public string ClanID { get; private set; }

        /// <summary>
        /// ClanID and ClanName default to null, so a result built from only an error and a type
        /// carries no clan. The optional ID comes before the name.
        /// </summary>
        public ServerRespondedToCreatePartyRequest(ServerRequestErrorType _Error, PartyType _Type, string _ClanID = null, string _ClanName = null) : base(_Error)
        {
            Type = _Type;
            ClanID = _ClanID;
            ClanName = _ClanName;
        }
    }

    public class ServerRespondedToRequestJoinPartyRequest : ServerRespondedToPartyRequestBase
    {
        public ServerRespondedToRequestJoinPartyRequest(ServerRequestErrorType _Error) : base(_Error) { }
    }

    public class ServerRespondedToSearchPartyByIDRequest : ServerRespondedToPartyRequestBase
    {
        public PartyType partyType { get; private set; }
        public bool IsUserInThisClan { get; private set; }
        public string ClanID { get; private set; }
        public string ClanName { get; private set; }
        public int MemberCount { get; private set; }
        public bool Found { get; private set; }
        /// <summary>
        /// Found and IsUserInThisClan are separate flags. The constructor takes the clan values
        /// first and Found last.
        /// </summary>
        public ServerRespondedToSearchPartyByIDRequest(ServerRequestErrorType _Error,
            PartyType _PartyType, string _ClanID, string _ClanName, int _MemberCount, bool _IsUserInThisClan, bool _Found) : base(_Error)
        {
            Found = _Found;
            partyType = _PartyType;
            IsUserInThisClan = _IsUserInThisClan;
            ClanID = _ClanID;
            ClanName = _ClanName;
            MemberCount = _MemberCount;
        }
    }

    public class ServerRespondedToJoinPartyRequest : ServerRespondedToPartyRequestBase
    {
        public PartyType Type { get; private set; }
        public bool Success { get; private set; }

        public string ClanID { get; private set; }
        public string ClanName { get; private set; }
        public List<string> ClanMemberPixIds { get; private set; }
        public List<int> ClanMemberRoles { get; private set; }

        /// <summary>
        /// The member lists come in as _MemberUIDs and _MemberRoles and are stored as
        /// ClanMemberPixIds and ClanMemberRoles.
        /// </summary>
        public ServerRespondedToJoinPartyRequest(ServerRequestErrorType _Error, bool _Success, PartyType _Type, string _ClanID, string _ClanName, List<string> _MemberUIDs, List<int> _MemberRoles) : base(_Error)
        {
            Type = _Type;
            Success = _Success;
            ClanID = _ClanID;
            ClanName = _ClanName;

            ClanMemberPixIds = _MemberUIDs;
            ClanMemberRoles = _MemberRoles;
        }

    }

    public class ServerRespondedToExitPartyRequest : ServerRespondedToPartyRequestBase
    {
        public PartyType PartyType { get; private set; }
        public bool Success { get; private set; }
        /// <summary>
        /// Only the party type and the success flag are kept about an exit.
        /// </summary>
        public ServerRespondedToExitPartyRequest(ServerRequestErrorType _Error, PartyType _Type, bool _Success) : base(_Error)
        {
            PartyType = _Type;
            Success = _Success;
        }
    }

    public class ServerRespondedToAcceptUserJoinPartyRequest : ServerRespondedToPartyRequestBase
    {
        public string NewMemberPixID { get; private set; }
        public string NewMemberName { get; private set; }

        public ServerRespondedToAcceptUserJoinPartyRequest(ServerRequestErrorType _Error, string _MemberPixID, string _MemberName) : base (_Error)
        {
            NewMemberPixID = _MemberPixID;
            NewMemberName = _MemberName;
        }
    }

    public class ServerRespondedToGetPartyRequest : ServerRespondedToPartyRequestBase
    {
        public PartyType Type { get; private set; }
        public bool Found { get; private set; }

        public string ClanID { get; private set; }
        public string ClanName { get; private set; }

        public List<string> MemberPixIDs { get; private set; }
        public List<int> MemberRoles { get; private set; }

        /// <summary>
        /// Found is stored apart from Error, so a result can carry no error and still report that
        /// the party was not found.
        /// </summary>
        public ServerRespondedToGetPartyRequest(ServerRequestErrorType _Error, PartyType _Type, bool _Found, string _ClanID, string _ClanName, List<string> _MemberPixIds,   List<int> _MemberRoles) : base(_Error)
        {
            Type = _Type;
            Found = _Found;
            ClanID = _ClanID;

            ClanName = _ClanName;

            MemberPixIDs = _MemberPixIds;
            MemberRoles = _MemberRoles;
        }
    }

    public class ServerRespondedToKickUserFromPartyRequest : ServerRespondedToPartyRequestBase
    {
        public PartyType Type { get; private set; }
        public bool Success { get; private set; }

        public string PartyId { get; private set; }
        public string MemberPixId { get; private set; }

        /// <summary>
        /// The arguments go in this order: error, type, success, party id, member id. The two
        /// string ids sit side by side, so their order at a call site matters.
        /// </summary>
        public ServerRespondedToKickUserFromPartyRequest(ServerRequestErrorType _Error, PartyType _Type, bool _Success, string _PartyId, string _MemberPixId) : base(_Error)
        {
            Type = _Type;
            Success = _Success;
            PartyId = _PartyId;
            MemberPixId = _MemberPixId;
        }
    }

    public class ServerRespondedToUpdateUserRoleRequest : ServerRespondedToPartyRequestBase
    {
        public PartyType Type { get; private set; }
        public bool Success { get; private set; }

        public string PartyId { get; private set; }
        public string MemberPixId { get; private set; }
        public string PixId { get; private set; }

        public PartyUserRole Role { get; private set; }

        /// <summary>
        /// _PixId comes before _MemberId, and _MemberId fills MemberPixId. Swapping the two
        /// adjacent strings at a call site would still compile.
        /// </summary>
        public ServerRespondedToUpdateUserRoleRequest(ServerRequestErrorType _Error, PartyType _Type, bool _Success, string _PartyId, string _PixId, string _MemberId, PartyUserRole _Role) : base(_Error)
        {
            PixId = _PixId;
            Type = _Type;
            Success = _Success;
            PartyId = _PartyId;
            MemberPixId = _MemberId;
            Role = _Role;
        }
    }

    /// <summary>
    /// The clans to browse, as parallel lists (null when Error reports a failure).
    /// </summary>
    public class ServerRespondedToGetListOfPartyRequest : ServerRespondedToPartyRequestBase
    {
        public List<string> ClanIDs { get; private set; }
        public List<string> ClanNames { get; private set; }
        public List<string> ClanOwners { get; private set; }
        public List<int> ClanMemberCount { get; private set; }

        public ServerRespondedToGetListOfPartyRequest(ServerRequestErrorType _Error, List<string> _ClanIDs, List<string> _ClanNames, List<string> _ClanOwners, List<int> _ClanMemberCount) : base(_Error)
        {
            ClanIDs = _ClanIDs;
            ClanNames = _ClanNames;
            ClanOwners = _ClanOwners;
            ClanMemberCount = _ClanMemberCount;
        }
    }

    public class ServerRespondedToChangePartyNameRequest : ServerRespondedToPartyRequestBase
    {
        public PartyType Type { get; private set; }
        public bool Success { get; private set; }
        public string PartyName { get; private set; }

        /// <summary>
        /// The type, the success flag and the party name are stored as passed.
        /// </summary>
        public ServerRespondedToChangePartyNameRequest(ServerRequestErrorType _Error, PartyType _Type, bool _Success, string _PartyName) : base(_Error)
        {
            Type = _Type;
            Success = _Success;
            PartyName = _PartyName;
        }
    }
}
