/*
 * Serializes actions to a stream on its own background thread, in the order they were queued. Send
 * may be called from any thread; it enqueues the action and signals the AutoResetEvent. The thread
 * drains the queue and then waits for the next signal. A serialization error raises IOFailed and
 * stops the writer. Stop swaps in an empty queue, which drops pending actions, clears the stream
 * and wakes the thread so it can exit.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using Planet.Model.Network.Protobuf;
using Planet.Tools;
using Zenjector.Interface;

namespace Planet.Service.Network
{
    public class NetworkWriter : INetworkWriter
    {
        private readonly AutoResetEvent _waitSync = new AutoResetEvent(false);

        /// <summary>
        /// Not readonly because Stop replaces it with an empty queue.
        /// </summary>
        private ConcurrentQueue<ProtoAction> _queue = new ConcurrentQueue<ProtoAction>();

        private Stream _stream;
        private Thread _thread;

        private bool _shouldRun = true;

        public System.Collections.Generic.IList<IReleasable> Release()
        {
            Stop();
            ActionSent = null;
            IOFailed = null;
            return null;
        }
        private void Write()
        {
            while (_shouldRun && _thread == Thread.CurrentThread)
            {
                while (_queue.Count > 0)
                {
                    // Checked before each action, so Stop or a newer Start ends draining part way
                    // through the queue.
                    if (!_shouldRun || _thread != Thread.CurrentThread)
                    {
                        _waitSync.Set();
                        return;
                    }

                    try
                    {
                        ProtoAction action;
                        _queue.TryDequeue(out action);

                        // A null queued through Send is treated like a write failure and stops the
                        // writer.
                        if (action == null)
                        {
                            SLogger.LogError("Action is null");
                            throw new Exception("Action is null");
                        }

                        ProtoMessageSerializer.Serialize(_stream, action);
                        ActionSent?.Invoke(action);
                    }
                    catch (Exception e)
                    {
                        SLogger.LogError(e.ToString());
                        IOFailed?.Invoke();
                        Stop();
                    }
                }

                // An AutoResetEvent keeps a Set made while draining, so an action queued just
                // before this wait is still sent.
                _waitSync.WaitOne();
            }

            // Passes the signal on in case a newer writer thread was meant to receive it.
            _waitSync.Set();
        }

        /// <summary>
        /// Actions queued while stopped stay in the queue and are written once this thread starts.
        /// </summary>
        public void Start()
        {
            if (_stream == null)
                throw new Exception("NetworkWriter (stream not initialize)");

            _shouldRun = true;
            _thread = new Thread(Write) {Priority = ThreadPriority.BelowNormal, IsBackground = true};
            _thread.Start();
        }

        public void Stop()
        {
            _shouldRun = false;
            _queue = new ConcurrentQueue<ProtoAction>();
            _waitSync.Set();
            _stream = null;
        }

        public void SetStream(Stream stream)
        {
            _stream = stream;
        }

        public event Action IOFailed;
        public event Action<ProtoAction> ActionSent;

        /// <summary>
        /// Nothing is checked here; NetworkService calls Send only while it is connected.
        /// </summary>
        public void Send(ProtoAction action)
        {
            _queue.Enqueue(action);
            _waitSync.Set();
        }
    }
}
