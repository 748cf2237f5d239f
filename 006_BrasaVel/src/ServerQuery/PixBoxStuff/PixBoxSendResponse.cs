/*
 * Holds the waiting flag and error result of one outgoing message send.
 */
using BrasaVel.Server;

namespace BrasaVel.ServerQuery.PixBoxStuff
{
    class PixBoxSendResponse
    {
        public bool IsWaitingForSever;

        public ServerRequestErrorType error;
    }
}
