/*
 * Collects log strings in one shared instance created on first access. Callers append with AddLog,
 * check HasLogs, and read a copy of the list with GetLogs, which can also empty the stored list in
 * the same call so each entry is handed out once.
 */
using System.Collections.Generic;

namespace Spring.Comms
{
    class CommsLogger
    {        
        private static CommsLogger instance;

        private List<string> logs;

        private CommsLogger()
        {
            logs = new List<string>();
        }
        internal static CommsLogger Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new CommsLogger();
                }
                return instance;
            }
        }

        internal void AddLog(string log)
        {
            logs.Add(log);
        }
        internal List<string> GetLogs(bool clearlogs)
        {
            List<string> Result = new List<string>(this.logs);
            if (clearlogs)
            {
                logs.Clear();
            }
            return Result;
        }

        internal bool HasLogs()
        {
            return logs.Count > 0;
        }
    }
}
