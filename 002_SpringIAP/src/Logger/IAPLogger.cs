/*
 * Collects log messages in one lazily created instance; callers take a copy of the messages and
 * may clear the store.
 */
using System.Collections.Generic;


namespace SpringIAP.Logger
{
	internal class IAPLogger
	{
		static IAPLogger instance;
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
        List<string> messages; 
		internal IAPLogger ()
		{
            messages = new List<string>();
		}
		/// <summary>
		/// Returns the message count from before any clearing. The log parameter is replaced with a
		/// copy only when messages exist. Example: 3 messages with clearlog true → log holds 3, the
		/// store is emptied, and 3 is returned.
		/// </summary>
		internal int CheckLog(ref List<string> log, bool clearlog)
        {
            int numMessages = messages.Count;
            if (numMessages > 0)
            {
                log = new List<string>(messages);
                if (clearlog == true)
                {
                    messages.Clear();
                }
            }
            return numMessages;
        }
        internal void AddLog(string message)
        {
            messages.Add(message);
        }
	}
}
