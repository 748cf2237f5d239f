/*
 * Result record that server query classes pass to their callbacks. The error field carries the
 * outcome, and the other fields are filled only by the query that needs them, such as friendCode,
 * or pixId, gameId and socialType for an account lookup.
 */
using System.Collections.Generic;
using Spring.DataBinding.Data;
using BrasaVel.CloudSave;

namespace BrasaVel.Server
{
    public class ServerRequestResponse
    {
        public string friendCode;
        public string displayName;
        public string pixId;
        public string gameId;
        public int partyType;
        public List<string> pixIds;//used for friendsync request
        public List<string> friendDisplayNames;//used for friendsync request
        public ServerRequestErrorType error;
        public List<Dictionary<Spring.Comms.SocialType, string>> socialDataFromFB;
        public Spring.Comms.SocialType socialType;
    }
}
