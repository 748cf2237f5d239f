/*
 * Holds the string codes "1" for adding and "2" for removing.
 */
namespace Spring.Comms
{
    public class PIXRequestType
    {
        public static readonly string Add_Pix_Friend = "1";
        public static readonly string Remove_Pix_Friend = "2";
    }
}
