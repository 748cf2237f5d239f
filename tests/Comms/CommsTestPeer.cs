using System;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading;
using Spring.Comms;
using Spring.Comms.TCP;
using Spring.Comms.Utils;
using Spring.DataBinding;
using Spring.DataBinding.Data;

namespace Tests.Comms
{
    /// <summary>
    /// The far end of one link for the client's tests, on a free loopback port: it speaks the
    /// handshake through 008's own framing and cipher members, then answers IAP_GoogleCheck as
    /// Mode says. The stand-in game server is [server]'s.
    /// </summary>
    internal class CommsTestPeer : IDisposable
    {
        public enum Answer { Reply, Error, Silent, Close }

        public Answer Mode = Answer.Reply;
        public int Port;
        public int SessionsFinalized;
        public ManualResetEventSlim Answered = new ManualResetEventSlim(false);

        TcpListener Listener;
        TcpClient Current;

        public CommsTestPeer()
        {
            Listener = new TcpListener(IPAddress.Loopback, 0);
            Listener.Start();
            Port = ((IPEndPoint)Listener.LocalEndpoint).Port;
            Thread accepter = new Thread(Accept);
            accepter.IsBackground = true;
            accepter.Start();
        }

        void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = Listener.AcceptTcpClient();
                    lock (this)
                    {
                        Current = client;
                    }
                    Serve(client);
                }
            }
            catch (Exception)
            {
                // Disposed.
            }
        }

        void Serve(TcpClient client)
        {
            NetworkStream stream = client.GetStream();
            byte[] generalKey = null;
            RijndaelManaged general = StringCipher.GetRijndaelManaged(SpringCommManager.GENERAL_USER_HASH_KEY, ref generalKey);
            byte[] sessionKey = null;
            RijndaelManaged session = null;
            RSA rsa = RSA.Create(2048);
            try
            {
                while (TCPManager.ReadRequest(stream, out int id, out string version, out string type, out string commKey, out byte[] data))
                {
                    if (type == "Session")
                    {
                        StringCipher.Decrypt(data, general, ref generalKey);
                        RSAParameters publicHalf = rsa.ExportParameters(false);
                        SessionResponse response = new SessionResponse { SMO = Convert.ToBase64String(publicHalf.Modulus), SEX = Convert.ToBase64String(publicHalf.Exponent) };
                        TCPManager.WriteReply(stream, id, false, StringCipher.Encrypt(Serialize<SessionResponse>(response), general, ref generalKey));
                    }
                    else if (type == "SessionFinalizeRequest")
                    {
                        SessionFinalizeRequest finalize = Deserialize<SessionFinalizeRequest>(StringCipher.Decrypt(data, general, ref generalKey));
                        session = StringCipher.GetRijndaelManaged(AssymHelper.DecryptHashKeyWithAssymWithString(rsa, finalize.CSPK), ref sessionKey);
                        TCPManager.WriteReply(stream, id, false, StringCipher.Encrypt(Serialize<SessionFinalizeResponse>(new SessionFinalizeResponse { SUCCED = true }), general, ref generalKey));
                        Interlocked.Increment(ref SessionsFinalized);
                    }
                    else
                    {
                        IAP_GoogleCheck check = Deserialize<IAP_GoogleCheck>(StringCipher.Decrypt(data, session, ref sessionKey));
                        if (Mode == Answer.Reply)
                        {
                            byte[] reply = Serialize<IAP_GoogleCheckResponse>(new IAP_GoogleCheckResponse { SUCCED = check.PID == "sku.good" });
                            TCPManager.WriteReply(stream, id, false, StringCipher.Encrypt(reply, session, ref sessionKey));
                        }
                        else if (Mode == Answer.Error)
                        {
                            ErrorDataPacket error = new ErrorDataPacket();
                            error.MsgHeadStacks.Add("RECEIPT REJECTED");
                            error.MsgBodyStacks.Add(check.PID);
                            TCPManager.WriteReply(stream, id, true, Serialize<ErrorDataPacket>(error));
                        }
                        else if (Mode == Answer.Close)
                        {
                            client.Close();
                        }
                        Answered.Set();
                    }
                }
            }
            catch (Exception)
            {
                // The link closed.
            }
            client.Close();
        }

        static byte[] Serialize<T>(BaseSerializableData inData)
        {
            byte[] bytes = null;
            SpringDataSerializer.RecycleSerialzerUnit(SpringDataSerializer.GetSerialzerUnit().DoSerialize<T>(ref bytes, inData));
            return bytes;
        }

        static T Deserialize<T>(byte[] inBytes)
        {
            SpringDataSerializer.RecycleSerialzerUnit(SpringDataSerializer.GetSerialzerUnit().DoDeserialize<T>(ref inBytes, out T data, out bool success));
            if (!success)
            {
                throw new InvalidOperationException("not a " + typeof(T).Name);
            }
            return data;
        }

        public void Dispose()
        {
            Listener.Stop();
            lock (this)
            {
                if (Current != null)
                {
                    Current.Close();
                }
            }
        }
    }
}
