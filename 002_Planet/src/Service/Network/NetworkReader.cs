/*
 * Runs a background thread that keeps parsing ProtoEvents from the stream given to SetStream and
 * dispatches each one. Immediate events with a priority other than MainThread are processed right
 * on the reader thread. All other events are queued on the thread controller with their own
 * priority, task type and immediate flag. Each parsed event is then raised through EventReceived.
 * An exception while parsing or dispatching raises IOFailed and stops the reader.
 */
using System;
using System.IO;
using System.Threading;
using Planet.Controller;
using Planet.Model.Network.Protobuf;
using Planet.Model.Network.Protobuf.Event;
using Planet.Tools;
using Zenjector.Interface;

namespace Planet.Service.Network
{
    public class NetworkReader : INetworkReader
    {
        private readonly IProcessEventService _processEventService;
        private readonly IProtoEventParser _protoEventParser;
        private readonly IThreadController _threadController;

        private Stream _stream;

        /// <summary>
        /// A thread keeps looping only while this field still refers to it, so a later Start
        /// retires any earlier thread.
        /// </summary>
        private Thread _thread;
        private bool _shouldRun = true;

        public NetworkReader(
            IProtoEventParser protoEventParser, 
            IThreadController threadController, 
            IProcessEventService processEventService)
        {
            _protoEventParser = protoEventParser;
            _threadController = threadController;
            _processEventService = processEventService;
        }

        public event Action IOFailed;
        public event Action<ProtoEvent> EventReceived;

        /// <summary>
        /// Owns nothing further to release, hence null; it stops the thread and drops all
        /// subscribers.
        /// </summary>
        public System.Collections.Generic.IList<IReleasable> Release()
        {
            Stop();
            EventReceived = null;
            IOFailed = null;
            return null;
        }

        private void Read()
        {
            while (_shouldRun && _thread == Thread.CurrentThread)
            {
                ProtoEvent protoEvent = null;
                try
                {
                    if (_stream == null)
                        break;

                    protoEvent = _protoEventParser.Parse(_stream);
                    // Parse may block; if a newer thread replaced this one meanwhile, the event
                    // just read is dropped.
                    if (_thread != Thread.CurrentThread)
                        break;

                    if (protoEvent != null)
                    {
                        if (protoEvent.Immediate 
                            && protoEvent.EventPriority != Planet.Enums.Thread.Priority.MainThread)
                        {
                            protoEvent.ProcessEvent(_processEventService);
                        }
                        else
                        { 
                            // protoEvent is declared inside the loop, so each queued lambda
                            // captures its own event.
                            _threadController.AddTask(() => { protoEvent.ProcessEvent(_processEventService); },
                                protoEvent.EventPriority, protoEvent.TaskType, protoEvent.Immediate);
                        }
                    }
                }
                catch
                {
                    // A retired thread leaves quietly without raising IOFailed.
                    if (_thread != Thread.CurrentThread)
                        break;
                    // If processing an immediate event threw after parsing, protoEvent is still
                    // set and EventReceived below fires once more before the loop ends.
                    IOFailed?.Invoke();
                    Stop();
                }
                try
                {
                    if (protoEvent != null)
                    {
                        EventReceived?.Invoke(protoEvent);
                    }
                }
                catch (Exception e)
                {
                    // Subscriber exceptions are only logged and do not stop the loop.
                    SLogger.LogException(SLogger.LogComponents.Network, e);
                }
            }
        }

        /// <summary>
        /// SetStream must come first, and again before each restart, because Stop clears the
        /// stream.
        /// </summary>
        public void Start()
        {
            if (_stream == null)
                throw new Exception("NetworkReader (stream not initialize)");

            _shouldRun = true;
            _thread = new Thread(Read) {Priority = ThreadPriority.BelowNormal, IsBackground = true};
            _thread.Start();
        }

        public void Stop()
        {
            _shouldRun = false;
            _stream = null;
            // Interrupt breaks only waits, sleeps and joins; otherwise the thread ends when it
            // next checks the flag or the null stream.
            _thread?.Interrupt();
        }

        public void SetStream(Stream stream)
        {
            _stream = stream;
        }
    }
}
