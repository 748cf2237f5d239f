// Stand-in for the game's server, which cannot be had here. It speaks the client's protocol (008)
// on loopback and keeps its state in memory (GameStore.cs); nothing of the real server is in it.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading;
using Spring.Comms;
using Spring.Comms.Errors;
using Spring.Comms.TCP;
using Spring.Comms.Utils;
using Spring.DataBinding;
using Spring.DataBinding.Data;

namespace GameServer
{
    /// <summary>
    /// A TCP listener that speaks 008's framing (TCPManager.ReadRequest / WriteReply) and session
    /// handshake (see SpringCommManager) and hands every other request to GameStore. Each link
    /// keeps its sessions' keys by communication key: Session and SessionFinalizeRequest travel
    /// under the general key, every later request and its reply under its session's key. An error
    /// reply is a plain serialized ErrorDataPacket. Start/Stop run it inside any process (the tests
    /// do); Program runs it alone.
    /// </summary>
    public class StandInGameServer
    {
        /// <summary>
        /// The keys of one session: its RSA key from Session on, its cipher from
        /// SessionFinalizeRequest on.
        /// </summary>
        class SessionKeys
        {
            public RSA Rsa;
            public RijndaelManaged Rijin;
            public byte[] RijinHashKey;
        }

        /// <summary>
        /// Handshakes finished and requests answered so far, for a test to wait on.
        /// </summary>
        public int SessionsFinalized;
        public int RequestsAnswered;

        GameStore Store;
        RijndaelManaged GeneralRijin;
        byte[] GeneralRijinHashKey;
        TcpListener Listener;
        List<TcpClient> Clients = new List<TcpClient>();
        bool Stopped;

        /// <summary>
        /// inClanEvents: the events to open as clan events (GameStore's constructor).
        /// </summary>
        public StandInGameServer(string inClanEvents = null)
        {
            Store = new GameStore(inClanEvents);
            GeneralRijin = StringCipher.GetRijndaelManaged(SpringCommManager.GENERAL_USER_HASH_KEY, ref GeneralRijinHashKey);
        }

        /// <summary>
        /// Listens at the host of the settings (SpringCommManager.GetServerHost) on inPort, a free
        /// port if 0, and returns the port.
        /// </summary>
        public int Start(int inPort)
        {
            Listener = new TcpListener(Dns.GetHostAddresses(SpringCommManager.GetServerHost())[0], inPort);
            Listener.Start();
            Thread accepter = new Thread(AcceptClients);
            accepter.IsBackground = true;
            accepter.Name = "GameServer accepter";
            accepter.Start();
            return ((IPEndPoint)Listener.LocalEndpoint).Port;
        }

        /// <summary>
        /// Stops listening and closes every link.
        /// </summary>
        public void Stop()
        {
            lock (Clients)
            {
                Stopped = true;
                Listener.Stop();
                foreach (TcpClient client in Clients)
                {
                    client.Close();
                }
                Clients.Clear();
            }
        }

        void AcceptClients()
        {
            try
            {
                while (true)
                {
                    TcpClient client = Listener.AcceptTcpClient();
                    lock (Clients)
                    {
                        if (Stopped)
                        {
                            client.Close();
                            return;
                        }
                        Clients.Add(client);
                    }
                    Thread server = new Thread(() => Serve(client));
                    server.IsBackground = true;
                    server.Name = "GameServer link";
                    server.Start();
                }
            }
            catch (Exception)
            {
                // The listener was stopped.
            }
        }

        /// <summary>
        /// Answers the requests of one link in order until it closes.
        /// </summary>
        void Serve(TcpClient inClient)
        {
            Dictionary<string, SessionKeys> sessions = new Dictionary<string, SessionKeys>();
            try
            {
                System.IO.Stream stream = inClient.GetStream();
                while (TCPManager.ReadRequest(stream, out int requestID, out string version, out string requestType, out string communicationKey, out byte[] data))
                {
                    byte[] reply = Answer(sessions, requestType, communicationKey, data, out bool isError);
                    TCPManager.WriteReply(stream, requestID, isError, reply);
                    Interlocked.Increment(ref RequestsAnswered);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("GameServer - link closed: " + e.Message);
            }
            lock (Clients)
            {
                Clients.Remove(inClient);
            }
            inClient.Close();
        }

        byte[] Answer(Dictionary<string, SessionKeys> inSessions, string inRequestType, string inCommunicationKey, byte[] inData, out bool outIsError)
        {
            outIsError = false;
            try
            {
                SessionKeys keys;
                if (inRequestType == "Session")
                {
                    Session session = Deserialize<Session>(StringCipher.Decrypt(inData, GeneralRijin, ref GeneralRijinHashKey));
                    keys = new SessionKeys();
                    keys.Rsa = RSA.Create(2048);
                    inSessions[session.SCOMMKEY] = keys;

                    RSAParameters publicKey = keys.Rsa.ExportParameters(false);
                    SessionResponse response = new SessionResponse();
                    response.SMO = Convert.ToBase64String(publicKey.Modulus);
                    response.SEX = Convert.ToBase64String(publicKey.Exponent);
                    return StringCipher.Encrypt(Serialize<SessionResponse>(response), GeneralRijin, ref GeneralRijinHashKey);
                }
                if (inRequestType == "SessionFinalizeRequest")
                {
                    SessionFinalizeRequest finalize = Deserialize<SessionFinalizeRequest>(StringCipher.Decrypt(inData, GeneralRijin, ref GeneralRijinHashKey));
                    if (!inSessions.TryGetValue(finalize.SCOMMKEY, out keys))
                    {
                        throw new ErrorDataPacketException(GameStore.NO_SESSION);
                    }
                    string sessionHashKey = AssymHelper.DecryptHashKeyWithAssymWithString(keys.Rsa, finalize.CSPK);
                    keys.Rijin = StringCipher.GetRijndaelManaged(sessionHashKey, ref keys.RijinHashKey);
                    Interlocked.Increment(ref SessionsFinalized);

                    SessionFinalizeResponse response = new SessionFinalizeResponse();
                    response.SUCCED = true;
                    return StringCipher.Encrypt(Serialize<SessionFinalizeResponse>(response), GeneralRijin, ref GeneralRijinHashKey);
                }

                if (!inSessions.TryGetValue(inCommunicationKey, out keys) || keys.Rijin == null)
                {
                    throw new ErrorDataPacketException(GameStore.NO_SESSION);
                }
                byte[] reply = Store.Answer(inRequestType, StringCipher.Decrypt(inData, keys.Rijin, ref keys.RijinHashKey));
                return StringCipher.Encrypt(reply, keys.Rijin, ref keys.RijinHashKey);
            }
            catch (ErrorDataPacketException edpe)
            {
                outIsError = true;
                return Serialize<ErrorDataPacket>(edpe.EDP);
            }
            catch (Exception e)
            {
                // A request the server cannot read.
                ErrorDataPacket edp = new ErrorDataPacket();
                edp.MsgHeadStacks.Add(GameStore.BAD_REQUEST);
                edp.MsgBodyStacks.Add(inRequestType + ": " + e.Message);
                outIsError = true;
                return Serialize<ErrorDataPacket>(edp);
            }
        }

        internal static byte[] Serialize<T>(BaseSerializableData inData)
        {
            byte[] bytes = null;
            SpringDataSerializer.RecycleSerialzerUnit(SpringDataSerializer.GetSerialzerUnit().DoSerialize<T>(ref bytes, inData));
            return bytes;
        }

        internal static T Deserialize<T>(byte[] inData)
        {
            SpringDataSerializer.RecycleSerialzerUnit(SpringDataSerializer.GetSerialzerUnit().DoDeserialize<T>(ref inData, out T data, out bool success));
            if (!success)
            {
                throw new InvalidOperationException("not a " + typeof(T).Name);
            }
            return data;
        }
    }
}
