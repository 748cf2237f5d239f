/*
 * Holds the waiting flag, error and retrieved name of one own-name request.
 */
using BrasaVel.Server;

namespace BrasaVel.ServerQuery.userNames
{
    class ServerResponseToGetOwnDisplayName
    {
        public bool IsWaitingForServer;
        public ServerRequestErrorType error;

        public string DisplayNameRetrieved;

    }
}
