// Stand-in for the App Center SDK's start: it remembers which services were started, and nothing goes to a server.
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter
{
    public class AppCenter
    {
        internal static readonly List<Type> startedServices = new List<Type>();

        public static void Start(string appSecret, params Type[] services)
        {
            startedServices.AddRange(services);
        }
    }
}
