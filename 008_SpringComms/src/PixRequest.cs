/*
 * Holds internal string codes "1" to "4" for package kinds, and a plain request shape of four
 * string properties, SID, RType, PLO and RID, with no behavior.
 */
namespace Spring.Comms
{
    public class PIXPACKAGETYPE
    {
        internal static readonly string USER_PACKAGE = "1";
        internal static readonly string SERVER_PROCESS_PACKAGE = "2";
        internal static readonly string SERVER_PROCESS_PACKAGE_RESPONSE = "3";
        internal static readonly string SERVER_MSG = "4";
    }

    public class PixRequest
    {                
        public string SID { get; set; }
        public string RType { get; set; }
        
        public string PLO { get; set; }
        public string RID { get; set; }
        
    }
}
