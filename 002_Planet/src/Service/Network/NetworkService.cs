/*
 * Abstract base for one transport. Subclasses supply Connect, the socket handle and CloseSocket,
 * set ReadWriteStream and report the outcome through OnConnectionSuccessful, OnConnectionFailed or
 * OnUDTDllNotFound. On success the same stream goes to both reader and writer, which start their
 * threads. An IO failure from either stops both and raises ConnectionLost. Sends pass to the
 * writer only while connected, and received events are logged when flagged and re-raised.
 * Disconnect tears down IO, stream and socket, and always queues Disconnected on the main thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Planet.Controller;
using Planet.Enums;
using Planet.Model.Network.Protobuf.Event;
using Planet.Tools;
using Thread = Planet.Enums.Thread;

namespace Planet.Service.Network
{
    public abstract class NetworkService : INetworkService
    {
        private readonly INetworkReader _networkReader;
        private readonly INetworkWriter _networkWriter;

        /// <summary>
        /// Timeouts are only stored here for subclasses to use.
        /// </summary>
        protected readonly int ConnectTimeout;
        protected readonly int ReceiveTimeout;
        protected readonly int SendTimeout;
        protected readonly IThreadController ThreadController;

        public abstract int SocketHandle { get; }
        public abstract void CloseSocket();
        public abstract void Connect(string host, int port);
        /// <summary>
        /// Subclasses must set this before calling OnConnectionSuccessful, because reader and
        /// writer Start throw on a null stream.
        /// </summary>
        protected Stream ReadWriteStream { get; set; }

        protected NetworkService(
            int connectTimeout, 
            int receiveTimeout,
            int sendTimeout, 
            IThreadController threadController, 
            INetworkReader networkReader,
            INetworkWriter networkWriter)
        {
            ConnectTimeout = connectTimeout;
            ReceiveTimeout = receiveTimeout;
            SendTimeout = sendTimeout;
            ThreadController = threadController;
            _networkReader = networkReader;
            _networkWriter = networkWriter;
        }

        public bool IsConnected { get; private set; }

        /// <summary>
        /// The IO threads are stopped before the stream and socket close beneath them. When not
        /// connected, teardown is skipped but Disconnected is still queued.
        /// </summary>
        public void Disconnect(bool clearTasks = true)
        {
            if (IsConnected)
            {
                StopIO();
                ReadWriteStream?.Close();
                // Function is very heavy but compels to system free socket
                GC.Collect();
                CloseSocket();
                IsConnected = false;                
                if (clearTasks)
                {
                    // Bit mask of every task type except Ping, so queued ping tasks survive the
                    // disconnect.
                    ThreadController.Clear((Thread.TaskType.All & ~Thread.TaskType.Ping));
                }
            }
            // Queued in every case, so a Disconnect on an unconnected service still reports
            // Disconnected.
            ThreadController.AddTaskToMainThread(OnDisconnected, true, Thread.TaskType.Connection);
        }

        public void SendAction(ProtoAction protoAction)
        {
            if (!IsConnected)
            {
                // Actions sent while not connected are dropped without any log.
                return;
            }

            SLogger.Log(SLogger.LogComponents.Actions,
                () => string.Format("[Send action:{1}] Socket:{0}", SocketHandle, protoAction),
                protoAction.Logging
            );

            _networkWriter.Send(protoAction);
        }

        public event Action<INetworkService> ConnectionSuccessful;
        public event Action ConnectionLost;
        public event Action<INetworkService> ConnectionFailed;
        public event Action Disconnected;
        public event Action<ProtoEvent> EventReceived;
        public event Action UDTDllNotFound;

        public IList<Zenjector.Interface.IReleasable> Release()
        {
            EventReceived = null;
            ConnectionSuccessful = null;
            ConnectionLost = null;
            ConnectionFailed = null;
            Disconnected = null;
            // Hands the reader and writer back so the caller can release them too.
            return new List<Zenjector.Interface.IReleasable> {_networkReader, _networkWriter};
        }

        /// <summary>
        /// The service is flagged connected and IO is running before subscribers hear of success,
        /// so they can send at once.
        /// </summary>
        protected void OnConnectionSuccessful()
        {
            IsConnected = true;
            StartIO();
            ConnectionSuccessful?.Invoke(this);
        }

        /// <summary>
        /// IsConnected stays true after a loss, so a later Disconnect still closes the stream and
        /// socket.
        /// </summary>
        private void OnConnectionLost()
        {
            StopIO();
            ConnectionLost?.Invoke();
        }

        /// <summary>
        /// Subscribers are told first, then the socket closes and the attempt subscribers are
        /// dropped.
        /// </summary>
        protected void OnConnectionFailed()
        {
            ConnectionFailed?.Invoke(this);
            CloseSocket();
            ConnectionSuccessful = null;
            ConnectionFailed = null;
        }

        private void OnDisconnected()
        {
            Disconnected?.Invoke();
        }

        private void OnEventReceived(ProtoEvent protoEvent)
        {
            if (protoEvent.Logging)
            {
                SLogger.LogToReport(SLogger.LogComponents.Events,
                    $"[Proto event: {protoEvent} received] Socket:{SocketHandle}");
            }
            EventReceived?.Invoke(protoEvent);
        }

        protected void OnUDTDllNotFound()
        {
            UDTDllNotFound?.Invoke();
        }

        private void StartIO()
        {
            // Each stream is set before its Start, since Start throws on a null stream.
            _networkReader.SetStream(ReadWriteStream);
            _networkReader.Start();
            _networkWriter.SetStream(ReadWriteStream);
            _networkWriter.Start();

            _networkReader.EventReceived += OnEventReceived;
            _networkReader.IOFailed += OnConnectionLost;
            _networkWriter.IOFailed += OnConnectionLost;
        }

        private void StopIO()
        {
            // Stop also clears each stream, so a later StartIO has to pass ReadWriteStream again.
            _networkReader.Stop();
            _networkWriter.Stop();

            _networkReader.IOFailed -= OnConnectionLost;
            _networkWriter.IOFailed -= OnConnectionLost;
            _networkReader.EventReceived -= OnEventReceived;
        }
    }
}
