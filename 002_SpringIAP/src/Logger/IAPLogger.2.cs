/*
 * Buffers log messages in one lazily created instance: AddLog appends, and CheckLog copies the
 * buffer out and can empty it.
 */
using System.Collections.Generic;

namespace SpringIAP.Logger
{
    internal class IAPLogger 
    {
        private static IAPLogger instance;
        List<string> messages;

        internal static IAPLogger Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new IAPLogger();
                }
                return instance;
            }
        }

        internal IAPLogger()
        {
            messages = new List<string>();
        }

        /// <summary>
        /// With no messages, log keeps its incoming value and 0 is returned. Otherwise log gets a
        /// fresh copy; three buffered messages return 3 even when clearlog empties the buffer.
        /// </summary>
        internal int CheckLog(ref List<string> log, bool clearlog)
        {
            int count = messages.Count;
            if (count > 0)
            {
                log = new List<string>(messages);
                if (clearlog)
                {
                    messages.Clear();
                }
            }

            return count;
        }

        internal void AddLog(string message)
        {

            messages.Add(message);

        }

    }
}
