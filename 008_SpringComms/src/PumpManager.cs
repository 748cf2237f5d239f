using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Spring.Comms
{
    /// <summary>
    /// Holds the replies of requests sent with inPump until the game's thread runs them.
    /// </summary>
    public class PumpManager
    {
        ConcurrentQueue<KeyValuePair<RequestProcessed, object>> EventsToCall = new ConcurrentQueue<KeyValuePair<RequestProcessed, object>>();

        /// <summary>
        /// Safe from any thread; the callback runs at the next PumpAndDump.
        /// </summary>
        public void AddEventToCall(RequestProcessed inCallback, object inResponse)
        {
            EventsToCall.Enqueue(new KeyValuePair<RequestProcessed, object>(inCallback, inResponse));
        }

        /// <summary>
        /// Runs the queued callbacks, oldest first, on the calling thread; the game calls it once
        /// per update. Callbacks queued meanwhile wait for the next call.
        /// </summary>
        public void PumpAndDump()
        {
            int count = EventsToCall.Count;
            for (int i = 0; i < count && EventsToCall.TryDequeue(out KeyValuePair<RequestProcessed, object> call); i++)
            {
                call.Key(call.Value);
            }
        }
    }
}
