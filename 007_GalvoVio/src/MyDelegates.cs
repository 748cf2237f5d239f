// Static Script for global delegates that need to be accessed anywhere, and indpenedent of any classes.
// You can have any global delegates you like here, just make sure they're all static.
using System;

namespace GalvoVio
{
	public static class MyDelegates
	{
		/// <summary>
		/// Both strings are handed to the callback; which one is filled is up to the caller.
		/// </summary>
		public delegate void WWWPostCallback(string _errorStr, string _resultStr);

		public delegate void WWWDateTimeCallback(string _errorStr, DateTime _dateTime);

		public delegate void WWWDownloadCallback(string _errorStr, byte[] _bytes);

		/// <summary>
		/// Takes an error string only; how it signals success is not set here.
		/// </summary>
		public delegate void CheckInternetConnectivityCallback(string _errorStr);
	}
}
