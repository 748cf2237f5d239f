using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GameServer;

namespace Tests.Comms
{
    /// <summary>
    /// A loopback link between the client and the stand-in game server (stubs/GameServer) that can
    /// fail the ways a working server never does: Silent swallows what the client sends from then
    /// on, Close drops the link as soon as the client sends anything (once; the client's next link
    /// works again).
    /// </summary>
    internal class FaultyLink : IDisposable
    {
        public enum Fault { None, Silent, Close }

        /// <summary>
        /// Volatile, because the test thread sets it while the forwarding threads read it.
        /// </summary>
        public volatile Fault Mode = Fault.None;
        public StandInGameServer Server = new StandInGameServer();
        /// <summary>
        /// The proxy's port, which the client should be pointed at instead of the server's.
        /// </summary>
        public int Port;

        int ServerPort;
        TcpListener Listener;
        List<TcpClient> Ends = new List<TcpClient>();

        public FaultyLink()
        {
            // Port 0 lets the server take a free port, which is then the target for every
            // forwarded connection.
            ServerPort = Server.Start(0);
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
                    // One server connection per client connection, so closing one pair leaves the
                    // others open.
                    TcpClient server = new TcpClient("127.0.0.1", ServerPort);
                    lock (Ends)
                    {
                        Ends.Add(client);
                        Ends.Add(server);
                    }
                    // Forward starts a thread and returns at once, so the loop goes back to
                    // accepting.
                    Forward(client, server, true);
                    Forward(server, client, false);
                }
            }
            catch (Exception)
            {
                // Disposed.
            }
        }

        void Forward(TcpClient inFrom, TcpClient inTo, bool inFromClient)
        {
            Thread forwarder = new Thread(delegate ()
            {
                // A chunk is whatever one Read returns: part of a request or several at once, so a
                // fault hits a chunk, not a request.
                byte[] buffer = new byte[65536];
                try
                {
                    Stream from = inFrom.GetStream();
                    int read;
                    while ((read = from.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        if (inFromClient && Mode == Fault.Close)
                        {
                            // Reset before the break, so only the first client chunk after Close
                            // is dropped with the link and the next connection passes.
                            Mode = Fault.None;
                            break;
                        }
                        // Silent drops client chunks but keeps reading them, and replies from the
                        // server still go through.
                        if (!inFromClient || Mode != Fault.Silent)
                        {
                            inTo.GetStream().Write(buffer, 0, read);
                        }
                    }
                }
                catch (Exception)
                {
                    // The other direction closed the link.
                }
                inFrom.Close();
                // Closing both ends makes the forwarder in the other direction stop too, on a zero
                // read or an exception.
                inTo.Close();
            });
            forwarder.IsBackground = true;
            forwarder.Start();
        }

        public void Dispose()
        {
            // Stopping the listener makes the blocked accept throw, which ends the accept loop.
            Listener.Stop();
            lock (Ends)
            {
                Ends.ForEach(x => x.Close());
            }
            Server.Stop();
        }
    }
}
