using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Threading;
using Spring.Comms.Core.GameEvents;
using Spring.Comms.Core.PushProcessors;
using Spring.Comms.Utils;
using Spring.DataBinding;
using Spring.DataBinding.Data;

namespace Spring.Comms
{
    /// <summary>
    /// The client of the game server. The first use of Singleton fills the serializer tables and
    /// starts a background thread that connects to the address of the settings (SPRING_COMMS_HOST,
    /// default 127.0.0.1; SPRING_COMMS_PORT, default 7777, read again before each connection),
    /// runs the session handshake, and connects again within a second whenever the link drops.
    ///
    /// The handshake (framing: see TCP.TCPManager), each step a request and its reply:
    /// 1. Session{SCOMMKEY = a new GUID}, under the general key. SCOMMKEY is from then on the
    ///    communication key of every frame of this session.
    /// 2. The server makes an RSA key for the session and answers SessionResponse{SMO = modulus,
    ///    SEX = exponent} (Base64), under the general key.
    /// 3. SessionFinalizeRequest{SCOMMKEY, CSPK}, under the general key: CSPK is a new random key
    ///    string, sent encrypted with AssymHelper.EncryptHashKeyWithAssymWithString.
    /// 4. The server reads CSPK back (AssymHelper.DecryptHashKeyWithAssymWithString), keeps
    ///    StringCipher.GetRijndaelManaged(CSPK) as the cipher of that communication key and answers
    ///    SessionFinalizeResponse{SUCCED = true}, still under the general key.
    /// 5. Every later request and its reply travel under that cipher; IsSessionConnected and
    ///    ConnectedToServer are true until the link drops.
    /// A failed step closes the link, and the next connection starts over.
    /// </summary>
    public class SpringCommManager
    {
        /// <summary>
        /// The general key, known to both sides, that Session and SessionFinalizeRequest travel under.
        /// </summary>
        public const string GENERAL_USER_HASH_KEY = "Spring.Comms general key v1";

        const int ReconnectDelayMilliseconds = 1000;

        static SpringCommManager singleton;
        static readonly object SingletonLock = new object();

        public static SpringCommManager Singleton
        {
            get
            {
                lock (SingletonLock)
                {
                    if (singleton == null)
                    {
                        singleton = new SpringCommManager();
                        singleton.Initialize();
                    }
                    return singleton;
                }
            }
        }

        // Keys and ciphers; RequestManager sets them during the handshake. The byte[] keys are
        // fields because they are passed by ref.
        public string CommunicationHashKey;
        public string UserCommunicationHashKey;
        public string GeneralUserHashKey = GENERAL_USER_HASH_KEY;
        public string UserCommunicationKey;
        public string USessMod;
        public string USessPubKey;
        public RijndaelManaged UserRijin;
        public RijndaelManaged GeneralRijin;
        public byte[] UserRijinHashKey;
        public byte[] GeneralRijinHashKey;

        public PushProcessManager PushProcessManager = new PushProcessManager();

        PumpManager pumpManager = new PumpManager();
        RequestManager requestManager;

        readonly object SessionLock = new object();
        bool linkUp;
        bool sessionConnected;
        int sessionAttempt;

        private SpringCommManager()
        {
        }

        public bool ConnectedToServer
        {
            get
            {
                lock (SessionLock)
                {
                    return linkUp && sessionConnected;
                }
            }
        }

        public bool IsSessionConnected
        {
            get
            {
                lock (SessionLock)
                {
                    return sessionConnected;
                }
            }
        }

        public PumpManager PumpMGR()
        {
            return pumpManager;
        }

        /// <summary>
        /// The server's host from SPRING_COMMS_HOST, 127.0.0.1 if unset; the stand-in server reads
        /// it too.
        /// </summary>
        public static string GetServerHost()
        {
            string host = Environment.GetEnvironmentVariable("SPRING_COMMS_HOST");
            return string.IsNullOrEmpty(host) ? "127.0.0.1" : host;
        }

        /// <summary>
        /// The server's port from SPRING_COMMS_PORT, 7777 if unset.
        /// </summary>
        public static int GetServerPort()
        {
            int port;
            return int.TryParse(Environment.GetEnvironmentVariable("SPRING_COMMS_PORT"), out port) ? port : 7777;
        }

        void Initialize()
        {
            InternalSpringDataSerializer.InitializeManagers();
            GeneralRijin = StringCipher.GetRijndaelManaged(GeneralUserHashKey, ref GeneralRijinHashKey);
            requestManager = new RequestManager(this);

            Thread connector = new Thread(KeepConnected);
            connector.IsBackground = true;
            connector.Name = "SpringCommManager connector";
            connector.Start();
        }

        void KeepConnected()
        {
            while (true)
            {
                bool connect;
                lock (SessionLock)
                {
                    connect = !linkUp;
                }
                if (connect && requestManager.StartConnection(GetServerHost(), GetServerPort()))
                {
                    StartSession();
                }
                Thread.Sleep(ReconnectDelayMilliseconds);
            }
        }

        /// <summary>
        /// Called by TCPManager when a link opens.
        /// </summary>
        internal void ConnectionMade()
        {
            lock (SessionLock)
            {
                linkUp = true;
            }
        }

        /// <summary>
        /// Called by TCPManager when a link closes; a handshake still under way is abandoned.
        /// </summary>
        internal void ConnectionLost()
        {
            lock (SessionLock)
            {
                linkUp = false;
                sessionConnected = false;
                sessionAttempt++;
            }
        }

        void StartSession()
        {
            int attempt;
            lock (SessionLock)
            {
                attempt = ++sessionAttempt;
            }

            Session session = new Session();
            session.SCOMMKEY = session.GenerateSessionUID();
            requestManager.SendRequest<SessionResponse, Session>(session, delegate (object inResponse)
            {
                if (!(inResponse is SessionResponse))
                {
                    SessionFailed(attempt, inResponse);
                    return;
                }

                SessionFinalizeRequest finalize = new SessionFinalizeRequest();
                finalize.SCOMMKEY = session.SCOMMKEY;
                finalize.CSPK = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32));
                requestManager.SendRequest<SessionFinalizeResponse, SessionFinalizeRequest>(finalize, delegate (object inFinalizeResponse)
                {
                    SessionFinalizeResponse finalizeResponse = inFinalizeResponse as SessionFinalizeResponse;
                    if (finalizeResponse == null || !finalizeResponse.SUCCED)
                    {
                        SessionFailed(attempt, inFinalizeResponse);
                        return;
                    }
                    lock (SessionLock)
                    {
                        sessionConnected = attempt == sessionAttempt;
                    }
                }, false);
            }, false);
        }

        void SessionFailed(int attempt, object inResponse)
        {
            lock (SessionLock)
            {
                if (attempt != sessionAttempt)
                {
                    return;
                }
            }
            ErrorDataPacket edp = inResponse as ErrorDataPacket;
            Console.WriteLine("SpringCommManager - session failed: " + (edp != null && edp.MsgHeadStacks.Count > 0 ? edp.MsgHeadStacks[0] : "" + inResponse));
            requestManager.ForceDisconnect();
        }

        /// <summary>
        /// Sends inRequest (a REQ) and hands the RETURN reply, or an ErrorDataPacket, to inCallback:
        /// through PumpMGR() when inPump, else on the request's worker thread. False, and no
        /// callback, while there is no session.
        /// </summary>
        public bool DoRequest<RETURN, REQ>(BaseSerializableData inRequest, RequestProcessed inCallback, bool inPump = true)
            where RETURN : BaseSerializableData
            where REQ : BaseSerializableData
        {
            if (!ConnectedToServer)
            {
                return false;
            }
            requestManager.SendRequest<RETURN, REQ>(inRequest, inCallback, inPump);
            return true;
        }

        public bool DoGoogleIAPValidation(IAP_GoogleCheck inRequest, RequestProcessed inCallback)
        {
            return DoRequest<IAP_GoogleCheckResponse, IAP_GoogleCheck>(inRequest, inCallback);
        }

        /// <summary>
        /// Logs in with, or registers, a sub-account: SType names its type, SubAccID is its own id,
        /// and the player's server id goes out with its "PIX|" prefix, as in every other request.
        /// </summary>
        public bool LoginWithSubAccount(string inAccessToken, SocialType inSocialType, RequestProcessed inCallback, string inSelvanexID, string inSubAccountID)
        {
            Sub_Login request = new Sub_Login();
            request.SType = (int)inSocialType;
            request.ATokenID = inAccessToken ?? "";
            request.SubAccID = inSubAccountID ?? "";
            request.SubAcc = true;
            request.PIXID = SocialTypes.PrependReturn(SocialType.Selvanex, inSelvanexID);
            request.REG = "";
            return DoRequest<Sub_LoginResponse, Sub_Login>(request, inCallback);
        }

        public bool GetEventsLeaderboard(EVENTLEADERBOARDTYPE inLeaderboardType, string inPixID, int inNumEntries, int inStart, List<string> inIDsToGet, RequestProcessed inCallback)
        {
            Get_GameEventLeaderBoard request = new Get_GameEventLeaderBoard();
            request.ID = inPixID ?? "";
            request.NOENT = inNumEntries;
            request.START = inStart;
            request.LTYPE = (int)inLeaderboardType;
            request.IDSTOGET = inIDsToGet == null ? new string[0] : inIDsToGet.ToArray();
            request.EventID = "";
            request.ISCLAN = false;
            return DoRequest<Get_GameEventLeaderBoard_Response, Get_GameEventLeaderBoard>(request, inCallback);
        }
    }
}
