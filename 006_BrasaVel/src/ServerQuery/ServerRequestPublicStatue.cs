/*
 * Keeps a process-wide list of server request outcomes. Each outcome is a ServerResultsEntry that
 * records the request type and the communication error. Clan or party details can be added to an
 * entry after it is constructed.
 */
using System.Collections.Generic;




namespace BrasaVel.ServerQuery
{
    public class ServerRequestPublicStatue
    {
        public ServerRequestPublicStatue()
        {
           
        }

        /// <summary>
        /// Shared static list; SetDisplayName appends one entry each time a name update finishes.
        /// </summary>
        static public List<ServerResultsEntry> serversresults = new List<ServerResultsEntry>();
     

        public static bool NeedDisplayFeedback = true;
    }
    public class ServerResultsEntry
    {
        /// <summary>
        /// Only the request type and error are set here. The string, list and count fields keep
        /// their defaults until an AddClanInfoRetrieved overload fills them.
        /// </summary>
        public ServerResultsEntry(CurrentServerRequestType _serverrequesttype, ServerCommunicationErrorType _error)
        {
            serverrequesttype = _serverrequesttype;
      
            error = _error;

        }

        public CurrentServerRequestType serverrequesttype;
        public string USefullString;
        public ServerCommunicationErrorType error;

        public Spring.Comms.PartyType partyType;

        public string ClanID ;

        public string ClanName;
        public int MemberCount;

        public List<string> partyMemberUIDs;
        public List<int> partyMemberRoles;

        public void AddClanInfoRetrieved(Spring.Comms.PartyType type, string clanId, string clanName, int clanMemberCount)
        {
            this.partyType = type;
            this.ClanID = clanId;
            this.ClanName = clanName;
            this.MemberCount = clanMemberCount;

        }

        /// <summary>
        /// Unlike the overload above, this stores the member UID and role lists by reference and
        /// leaves MemberCount unchanged.
        /// </summary>
        public void AddClanInfoRetrieved(Spring.Comms.PartyType type, string clanId, string clanName, List<string> memberUIDs, List<int> memberRoles)
        {
            this.partyType = type;
            this.ClanID = clanId;
            this.ClanName = clanName;
            this.partyMemberUIDs = memberUIDs;
            this.partyMemberRoles = memberRoles;
        }
    }



}
