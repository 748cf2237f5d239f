/*
 * Plain name and id holder that Newtonsoft.Json fills through its marked parameterless
 * constructor.
 */
using Android.Runtime;
using Newtonsoft.Json;

namespace BrasaVel.Facebook
{
    [PreserveAttribute(AllMembers = true)]
    public class FacebookUsers
    {
        public string name;
        public string id;

        [JsonConstructor]
        public FacebookUsers()
        {

        }
    }
}
