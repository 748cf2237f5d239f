/*
 * Turns one server reply for pix messages into local objects. On Success each PixPackage becomes a
 * LocalRecievedPixMessage and the server's list of deleted message UIDs is kept. On any other
 * error both lists stay empty. PixBoxRequestManager queues these objects and reads them later.
 */
using System.Collections.Generic;
using BrasaVel.PixBox.Messages;
using BrasaVel.Server;

namespace BrasaVel.ServerQuery.PixBoxStuff
{
    class PixBoxMessageResponse
    {
        public ServerRequestErrorType error;

        public List<string> ServerDeletedTheseMessages;

        public List<LocalRecievedPixMessage> pixmessage = new List<LocalRecievedPixMessage>();

        // Server can return multiple pix messages
        public PixBoxMessageResponse(List<Spring.DataBinding.Data.PixPackage> _pixmessage, ServerRequestErrorType _error, List<string > DeleteTheseMessages)
        {
            error = _error;
            ServerDeletedTheseMessages = new List<string>();

            if (error == ServerRequestErrorType.Success)
            {
                // put into string
                if (_pixmessage != null && _pixmessage.Count > 0)
                {
                    for (int i = 0; i < _pixmessage.Count; i++)
                    {
                       // The five package fields are passed in this order: PPID, SID, PT, PLOH,
                       // PLO.
                       LocalRecievedPixMessage newmessage = new LocalRecievedPixMessage(
                            _pixmessage[i].PPID, _pixmessage[i].SID, _pixmessage[i].PT, _pixmessage[i].PLOH, _pixmessage[i].PLO);

                        pixmessage.Add(newmessage);
                    }
                }

                // The caller's list is stored by reference, not copied. It may be null, and the
                // check below then replaces it with an empty list, so readers can loop over Count
                // without a null test.
                ServerDeletedTheseMessages = DeleteTheseMessages;
            }

            if (ServerDeletedTheseMessages == null)
            {
                ServerDeletedTheseMessages = new List<string>();
            }
        }
    }
}
