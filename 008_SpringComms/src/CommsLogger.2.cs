/*
 * Keeps log strings in one lazily created shared instance: AddLog appends, HasLogs checks for
 * entries, and GetLogs returns a copy, optionally emptying the store.
 */
using System.Collections.Generic;


namespace Spring.Comms
{
	internal class CommsLogger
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
				if(instance == null)
				{
					instance = new CommsLogger();
				}
				return instance;
			}
		}

		internal void AddLog(string log)
		{
			logs.Add( log );
		}

		internal List<string> GetLogs(bool clearlogs)
		{
			// The copy is taken first, so clearing the stored list afterward leaves the returned
			// list intact.
			List<string> log = new List<string>( logs );
			if(clearlogs)
			{
				logs.Clear();
			}
			return log;
		}

		internal bool HasLogs()
		{
			return logs.Count > 0;
		}
	}
}
