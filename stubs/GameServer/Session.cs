// Stand-in for the game's online server: one client connection. Reads pMessage frames (4-byte
// big-endian length, then the protobuf body, as the client's ProtoMessageSerializer writes them),
// hands each to the server, and writes the answers back in the same framing from a queue.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using ProtoBuf;
using protocol;

namespace GameServer
{
    public sealed class Session
    {
        private static readonly WrldSerializer Serializer = new WrldSerializer();

        private readonly TcpClient _client;
        private readonly NetworkStream _stream;
        private readonly BlockingCollection<pMessage> _outgoing = new BlockingCollection<pMessage>();
        private volatile bool _closed;

        public Session(TcpClient client)
        {
            _client = client;
            _client.NoDelay = true;
            _stream = client.GetStream();
        }

        /// <summary>The account logged in on this connection, or null.</summary>
        public Account Account { get; set; }

        public void Start()
        {
            new Thread(ReadLoop) { IsBackground = true, Name = "GameServer read" }.Start();
            new Thread(WriteLoop) { IsBackground = true, Name = "GameServer write" }.Start();
        }

        public void Send(pMessage message)
        {
            if (!_closed)
            {
                if (Server.Trace)
                {
                    Console.WriteLine("GameServer -> " + message.type);
                }
                try
                {
                    _outgoing.Add(message);
                }
                catch (InvalidOperationException)
                {
                    // Closed between the check and the Add (another thread's Close): the message is dropped.
                }
            }
        }

        public void Close()
        {
            if (_closed)
            {
                return;
            }
            _closed = true;
            _outgoing.CompleteAdding();
            try
            {
                _client.Close();
            }
            catch (Exception)
            {
            }
        }

        private void ReadLoop()
        {
            try
            {
                while (!_closed)
                {
                    var message = (pMessage) Serializer.DeserializeWithLengthPrefix(_stream, null, typeof(pMessage), PrefixStyle.Fixed32BigEndian, 0);
                    if (message == null)
                    {
                        break;
                    }
                    Server.Dispatch(this, message);
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            catch (ProtoException e)
            {
                Console.WriteLine("GameServer: unreadable message, closing the connection: " + e.Message);
            }
            catch (Exception e)
            {
                // Anything else a frame or its handler throws (protobuf-net throws OverflowException on a garbled
                // varint) ends this session only, not the process the server runs in.
                Console.WriteLine("GameServer: closing the connection: " + e);
            }
            Close();
            Server.Disconnected(this);
        }

        private void WriteLoop()
        {
            try
            {
                foreach (var message in _outgoing.GetConsumingEnumerable())
                {
                    Serializer.SerializeWithLengthPrefix(_stream, message, typeof(pMessage), PrefixStyle.Fixed32BigEndian, 0);
                }
            }
            catch (IOException)
            {
                Close();
            }
            catch (ObjectDisposedException)
            {
                Close();
            }
            catch (ArgumentException)
            {
                // ProtoWriter: "Cannot write to stream" once the stream was closed under it.
                Close();
            }
            catch (Exception e)
            {
                // A message that can't be written ends this session only.
                Console.WriteLine("GameServer: closing the connection: " + e);
                Close();
            }
        }
    }
}
