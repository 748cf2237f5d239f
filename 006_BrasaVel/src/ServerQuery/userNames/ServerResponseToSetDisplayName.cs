/*
 * Holds the waiting flag and error of one display-name update.
 */
using BrasaVel.Server;

namespace BrasaVel.ServerQuery.userNames
{
    class ServerResponseToSetDisplayName
    {
        public bool IsWaitingForServer;
        public ServerRequestErrorType error;
    }
}
