using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Spring.Comms.Errors;

namespace Spring.Comms.TCP
{
    /// <summary>
    /// The client's one TCP link to the game server, shared by every request; requests may overlap,
    /// and a reader thread hands each reply to the request with its id.
    ///
    /// Framing, the same both ways (numbers little-endian; a string is what BinaryWriter writes:
    /// its UTF-8 byte count as a 7-bit encoded int, then the bytes):
    ///   int32  length of the rest of the frame
    ///   int32  request id, chosen by the client; the reply carries the same id
    ///   request (client to server): string version ("v1"), string request type (the request's
    ///          class name, e.g. "Session"), string communication key (Session.SCOMMKEY),
    ///          int32 n, n bytes payload
    ///   reply (server to client):   bool isError, int32 n, n bytes payload
    /// A request's payload is the serialized request (SpringDataSerializer) encrypted with
    /// StringCipher: Session and SessionFinalizeRequest under the general key
    /// (SpringCommManager.GENERAL_USER_HASH_KEY), every other request under its session's key.
    /// A reply's payload is the serialized reply under the key its request used. With isError
    /// set it is a serialized ErrorDataPacket instead, not encrypted, so that the server can answer
    /// even a request it cannot read. Replies may come in any order.
    /// The static Write/Read members below are the framing for both sides.
    /// </summary>
    public class TCPManager
    {
        /// <summary>
        /// How long a connect or a request waits before it fails with CommsError.TIMEOUT.
        /// </summary>
        public static int RequestTimeoutMilliseconds = 15000;

        internal SpringCommManager SpringCommManager;

        TcpClient Client;
        NetworkStream Stream;
        readonly object LinkLock = new object();
        readonly object WriteLock = new object();
        readonly Dictionary<int, TCPRequest> PendingRequests = new Dictionary<int, TCPRequest>();
        int LastRequestID;

        public TCPManager(SpringCommManager inSpringCommManager)
        {
            SpringCommManager = inSpringCommManager;
        }

        /// <summary>
        /// Drops any current link, then connects; false if the server cannot be reached.
        /// </summary>
        public bool StartConnection(string inIP, int inPort)
        {
            ForceDisconnect();

            TcpClient client = new TcpClient();
            try
            {
                if (!client.ConnectAsync(inIP, inPort).Wait(RequestTimeoutMilliseconds))
                {
                    client.Dispose();
                    return false;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("TCPManager - connect to " + inIP + ":" + inPort + " failed: " + e.GetBaseException().Message);
                client.Dispose();
                return false;
            }
            client.NoDelay = true;
            NetworkStream stream = client.GetStream();

            lock (LinkLock)
            {
                Client = client;
                Stream = stream;
            }
            SpringCommManager.ConnectionMade();

            Thread reader = new Thread(() => ReadReplies(client, stream));
            reader.IsBackground = true;
            reader.Name = "TCPManager reader";
            reader.Start();
            return true;
        }

        /// <summary>
        /// Closes the link; its waiting requests fail with CommsError.NO_CONNECTION.
        /// </summary>
        public void ForceDisconnect()
        {
            TcpClient client;
            lock (LinkLock)
            {
                client = Client;
            }
            if (client != null)
            {
                DropConnection(client);
            }
        }

        public TCPRequest GetRequest()
        {
            return new TCPRequest(this);
        }

        /// <summary>
        /// Registers the request under a new id and writes its frame. Throws
        /// ErrorDataPacketException(NO_CONNECTION) when there is no link or the write fails.
        /// </summary>
        internal int SendRequest(TCPRequest inRequest, string inVersion, string inRequestType, byte[] inData, string inCommunicationKey)
        {
            NetworkStream stream;
            int requestID;
            lock (LinkLock)
            {
                stream = Stream;
                if (stream == null)
                {
                    throw new ErrorDataPacketException(CommsError.NO_CONNECTION);
                }
                requestID = ++LastRequestID;
                PendingRequests[requestID] = inRequest;
            }
            try
            {
                lock (WriteLock)
                {
                    WriteRequest(stream, requestID, inVersion, inRequestType, inCommunicationKey, inData);
                }
            }
            catch (Exception)
            {
                RemoveRequest(requestID);
                throw new ErrorDataPacketException(CommsError.NO_CONNECTION);
            }
            return requestID;
        }

        internal void RemoveRequest(int inRequestID)
        {
            lock (LinkLock)
            {
                PendingRequests.Remove(inRequestID);
            }
        }

        void ReadReplies(TcpClient client, NetworkStream stream)
        {
            try
            {
                while (ReadReply(stream, out int requestID, out bool isError, out byte[] data))
                {
                    TCPRequest request;
                    lock (LinkLock)
                    {
                        PendingRequests.TryGetValue(requestID, out request);
                    }
                    // A reply that comes after its request timed out finds nobody waiting.
                    if (request != null)
                    {
                        request.SetReply(isError, data);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("TCPManager - link lost: " + e.Message);
            }
            DropConnection(client);
        }

        /// <summary>
        /// Runs once per link, from ForceDisconnect or from its reader, whichever comes first.
        /// </summary>
        void DropConnection(TcpClient client)
        {
            List<TCPRequest> waiting;
            lock (LinkLock)
            {
                if (Client != client)
                {
                    return;
                }
                Client = null;
                Stream = null;
                waiting = new List<TCPRequest>(PendingRequests.Values);
                PendingRequests.Clear();
            }
            client.Close();
            foreach (TCPRequest request in waiting)
            {
                request.SetReply(false, null);
            }
            SpringCommManager.ConnectionLost();
        }

        public static void WriteRequest(Stream stream, int requestID, string version, string requestType, string communicationKey, byte[] data)
        {
            BinaryWriter writer = StartFrame(requestID);
            writer.Write(version);
            writer.Write(requestType);
            writer.Write(communicationKey);
            writer.Write(data.Length);
            writer.Write(data);
            SendFrame(stream, writer);
        }

        /// <summary>
        /// False when the stream ends cleanly before a frame; throws if it ends inside one.
        /// </summary>
        public static bool ReadRequest(Stream stream, out int requestID, out string version, out string requestType, out string communicationKey, out byte[] data)
        {
            BinaryReader reader = ReceiveFrame(stream, out requestID);
            version = requestType = communicationKey = null;
            data = null;
            if (reader == null)
            {
                return false;
            }
            version = reader.ReadString();
            requestType = reader.ReadString();
            communicationKey = reader.ReadString();
            data = reader.ReadBytes(reader.ReadInt32());
            return true;
        }

        public static void WriteReply(Stream stream, int requestID, bool isError, byte[] data)
        {
            BinaryWriter writer = StartFrame(requestID);
            writer.Write(isError);
            writer.Write(data.Length);
            writer.Write(data);
            SendFrame(stream, writer);
        }

        /// <summary>
        /// False when the stream ends cleanly before a frame; throws if it ends inside one.
        /// </summary>
        public static bool ReadReply(Stream stream, out int requestID, out bool isError, out byte[] data)
        {
            BinaryReader reader = ReceiveFrame(stream, out requestID);
            isError = false;
            data = null;
            if (reader == null)
            {
                return false;
            }
            isError = reader.ReadBoolean();
            data = reader.ReadBytes(reader.ReadInt32());
            return true;
        }

        static BinaryWriter StartFrame(int requestID)
        {
            BinaryWriter writer = new BinaryWriter(new MemoryStream());
            writer.Write(0); // the length, filled in by SendFrame
            writer.Write(requestID);
            return writer;
        }

        static void SendFrame(Stream stream, BinaryWriter writer)
        {
            writer.Flush();
            byte[] frame = ((MemoryStream)writer.BaseStream).ToArray();
            BinaryPrimitives.WriteInt32LittleEndian(frame, frame.Length - 4);
            stream.Write(frame, 0, frame.Length);
            stream.Flush();
        }

        static BinaryReader ReceiveFrame(Stream stream, out int requestID)
        {
            requestID = 0;
            byte[] length = new byte[4];
            int read = stream.ReadAtLeast(length, 4, false);
            if (read == 0)
            {
                return null;
            }
            if (read < 4)
            {
                throw new EndOfStreamException("TCPManager - link closed inside a frame");
            }
            byte[] frame = new byte[BinaryPrimitives.ReadInt32LittleEndian(length)];
            stream.ReadExactly(frame);
            BinaryReader reader = new BinaryReader(new MemoryStream(frame));
            requestID = reader.ReadInt32();
            return reader;
        }
    }
}
