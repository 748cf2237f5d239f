using System.Security.Cryptography;

namespace Spring.Comms.Core.PushProcessors
{
    /// <summary>
    /// Holds the session's key and cipher for pushes; RequestManager sets them with the session
    /// key during SessionFinalizeRequest.
    /// </summary>
    public class PushProcessManager
    {
        public byte[] HashRignKey;
        public RijndaelManaged HashRijn;
    }
}
