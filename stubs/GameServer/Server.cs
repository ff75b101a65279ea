// Stand-in for the game's online server: listens on 127.0.0.1, takes the client's actions and
// answers with the events the client expects. Each action type has one handler; the handler
// files (AccountHandlers, MapHandlers, ...) register theirs in Handlers.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using protocol;

namespace GameServer
{
    public delegate void Handler(Session session, pMessage message);

    public static class Server
    {
        public const int DefaultPort = 7777;

        private static readonly Dictionary<pMessage.Type, Handler> Handlers = new Dictionary<pMessage.Type, Handler>();
        private static readonly List<Session> Sessions = new List<Session>();
        private static TcpListener _listener;

        /// <summary>GAMESERVER_TRACE=1 prints every message in and out.</summary>
        internal static readonly bool Trace = Environment.GetEnvironmentVariable("GAMESERVER_TRACE") == "1";

        static Server()
        {
            AccountHandlers.Register(Handlers);
            MapHandlers.Register(Handlers);
            StoreHandlers.Register(Handlers);
            RoomHandlers.Register(Handlers);
            RentHandlers.Register(Handlers);
            FriendHandlers.Register(Handlers);
            RegionHandlers.Register(Handlers);
        }

        /// <summary>The world of the running server.</summary>
        public static World World { get; private set; }

        /// <summary>The port listened on (the one given to Start, or the one picked for 0).</summary>
        public static int Port { get; private set; }

        /// <summary>Starts listening on 127.0.0.1:port (0 picks a free port) with an empty world.</summary>
        public static void Start(int port)
        {
            Stop();
            World = new World();
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Port = ((IPEndPoint) _listener.LocalEndpoint).Port;
            var listener = _listener;
            new Thread(() => AcceptLoop(listener)) { IsBackground = true, Name = "GameServer accept" }.Start();
        }

        public static void Stop()
        {
            if (_listener == null)
            {
                return;
            }
            _listener.Stop();
            _listener = null;
            Session[] sessions;
            lock (Sessions)
            {
                sessions = Sessions.ToArray();
                Sessions.Clear();
            }
            foreach (var session in sessions)
            {
                session.Close();
            }
        }

        internal static void Dispatch(Session session, pMessage message)
        {
            if (Trace)
            {
                Console.WriteLine("GameServer <- " + message.type);
            }
            var world = World;
            lock (world.Sync)
            {
                Handler handler;
                if (!Handlers.TryGetValue(message.type, out handler))
                {
                    Console.WriteLine("GameServer: no handler for " + message.type);
                    return;
                }
                handler(session, message);
            }
        }

        internal static void Disconnected(Session session)
        {
            lock (Sessions)
            {
                Sessions.Remove(session);
            }
            var world = World;
            lock (world.Sync)
            {
                // The session stays restorable and the player stays on the map; only the
                // connection is gone.
                if (session.Account != null && session.Account.Session == session)
                {
                    session.Account.Session = null;
                    FriendHandlers.Changed(session.Account);
                }
            }
        }

        private static void AcceptLoop(TcpListener listener)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (SocketException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                catch (InvalidOperationException)
                {
                    return;
                }
                var session = new Session(client);
                lock (Sessions)
                {
                    // Accepted just as Stop ran: Stop has closed the sessions it knew, so this one is closed too
                    // instead of living on into the next server.
                    if (_listener != listener)
                    {
                        session.Close();
                        return;
                    }
                    Sessions.Add(session);
                }
                session.Start();
            }
        }
    }
}
