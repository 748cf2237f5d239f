// Stand-in for App Center Analytics: enabled once started; nothing is uploaded, the tracked events stay in TrackedEvents.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Microsoft.AppCenter.Analytics
{
    public class Analytics
    {
        public static readonly List<KeyValuePair<string, IDictionary<string, string>>> TrackedEvents = new List<KeyValuePair<string, IDictionary<string, string>>>();

        public static Task<bool> IsEnabledAsync()
        {
            return Task.FromResult(AppCenter.startedServices.Contains(typeof(Analytics)));
        }

        public static void TrackEvent(string name, IDictionary<string, string> properties)
        {
            TrackedEvents.Add(new KeyValuePair<string, IDictionary<string, string>>(name, properties));
        }
    }
}
