/*
 * Two response shapes kept whole by the Android preserve attribute: DefaultResponse carries bytes
 * in Res, PushResponse strings Res and Hdr.
 */
namespace Spring.Comms
{
    [Android.Runtime.PreserveAttribute(AllMembers = true)]
    public class DefaultResponse
    {
        public DefaultResponse()
        {
        }


        public byte[] Res { get; set; }
    }
    [Android.Runtime.PreserveAttribute(AllMembers = true)]
    public class PushResponse
    {
        public string Res { get; set; }
        public string Hdr { get; set; }
    }
}
