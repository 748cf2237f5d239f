using System.Threading;
using Spring.Comms.Errors;
using Spring.Comms.Utils;
using Spring.DataBinding;
using Spring.DataBinding.Data;

namespace Spring.Comms.TCP
{
    /// <summary>
    /// One request on TCPManager's link (framing: see TCPManager).
    /// </summary>
    public class TCPRequest
    {
        TCPManager Manager;
        ManualResetEventSlim ReplyArrived = new ManualResetEventSlim(false);
        bool ReplyIsError;
        byte[] ReplyData;

        internal TCPRequest(TCPManager inManager)
        {
            Manager = inManager;
        }

        /// <summary>
        /// Sends the encrypted request and blocks until its reply, which comes back decrypted with
        /// the cipher that UserCommunicationHashKey selects: the general one until the session key
        /// takes over after SessionFinalizeRequest. Throws ErrorDataPacketException with the
        /// server's packet for an error reply, with CommsError.TIMEOUT when no reply comes in time
        /// and with CommsError.NO_CONNECTION when there is no link or it drops. failed is set when
        /// an error reply cannot be read as an ErrorDataPacket; its raw bytes are returned then.
        /// </summary>
        public byte[] SendRequestSync(string inVersion, string inRequestType, byte[] inData, string inCommunicationKey, out bool failed)
        {
            failed = false;
            int requestID = Manager.SendRequest(this, inVersion, inRequestType, inData, inCommunicationKey);
            bool arrived = ReplyArrived.Wait(TCPManager.RequestTimeoutMilliseconds);
            Manager.RemoveRequest(requestID);

            if (!arrived)
            {
                throw new ErrorDataPacketException(CommsError.TIMEOUT);
            }
            if (ReplyData == null)
            {
                throw new ErrorDataPacketException(CommsError.NO_CONNECTION);
            }
            if (ReplyIsError)
            {
                SpringDataSerializer.RecycleSerialzerUnit(SpringDataSerializer.GetSerialzerUnit().
                    DoDeserialize<ErrorDataPacket>(ref ReplyData, out ErrorDataPacket edp, out bool deserializeSuccess));
                if (deserializeSuccess)
                {
                    throw new ErrorDataPacketException(edp);
                }
                failed = true;
                return ReplyData;
            }

            SpringCommManager springCommManager = Manager.SpringCommManager;
            if (springCommManager.UserCommunicationHashKey == springCommManager.GeneralUserHashKey)
            {
                return StringCipher.Decrypt(ReplyData, springCommManager.GeneralRijin, ref springCommManager.GeneralRijinHashKey);
            }
            return StringCipher.Decrypt(ReplyData, springCommManager.UserRijin, ref springCommManager.UserRijinHashKey);
        }

        /// <summary>
        /// Called by the reader thread; null data means the link dropped.
        /// </summary>
        internal void SetReply(bool inIsError, byte[] inData)
        {
            ReplyIsError = inIsError;
            ReplyData = inData;
            ReplyArrived.Set();
        }
    }
}
