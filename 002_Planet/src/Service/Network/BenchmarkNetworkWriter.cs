/*
 * Sends client actions to the server stream on a dedicated writer thread and drives the benchmark
 * from the actions that pass through. Send enqueues under a lock and signals an AutoResetEvent;
 * the writer thread drains the queue and then waits on that event again. Start needs a stream from
 * SetStream and creates the benchmark, choosing replay mode when it is a BenchmarkReplay. In
 * replay mode the login action starts the benchmark, and from then on nothing is written to the
 * stream. Chunk subscriptions load recorded chunks, and logout finishes the benchmark.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Planet.Service.Benchmark;
using Planet.Tools;
using Zenjector.Interface;

namespace Planet.Service.Network
{
    public class BenchmarkNetworkWriter : INetworkWriter, INetworkProcessor, IReleasable
    {
        private readonly IGenericFactory<IBenchmark> _benchmarkFactory;
        
        private          IBenchmark    _benchmark;
        /// <summary>
        /// Set only in replay mode, at login; while it is true, actions are handled locally instead
        /// of being serialized to the stream.
        /// </summary>
        private          bool      _isBenchmarkRun;
        private          bool _isReplay;

        private readonly Queue<ProtoAction> _queue = new Queue<ProtoAction>();
        private          Stream             _stream;
        private          Thread             _thread;
        
        /// <summary>
        /// Wakes the writer thread when Send queues an action or Stop ends the run; because it is
        /// auto-reset, each Set releases one wait.
        /// </summary>
        private readonly AutoResetEvent     _waitSync = new AutoResetEvent( false );
        private          bool               _shouldRun = true;

        public BenchmarkNetworkWriter( IGenericFactory<IBenchmark> benchmarkFactory )
        {
            _benchmarkFactory = benchmarkFactory;
        }

        public event Action<ProtoAction> ActionSent;
        public event Action              IOFailed;

        public System.Collections.Generic.IList<Zenjector.Interface.IReleasable> Release() {
            Stop();
            ActionSent = null;
            IOFailed   = null;
            return null;
        }

        private void Write()
        {
            // The thread identity check lets a writer thread from an earlier Start exit once a
            // newer one has replaced _thread.
            while ( _shouldRun && _thread == Thread.CurrentThread )
            {
                while ( _queue.Count > 0 )
                {
                    // Checked again before each action, so Stop or a restart ends draining partway
                    // through the queue.
                    if ( !_shouldRun || _thread != Thread.CurrentThread )
                    {
                        _waitSync.Set();
                        return;
                    }

                    try
                    {
                        ProtoAction action;
                        lock ( _queue )
                        {
                            action = _queue.Dequeue();
                        }
                        // A null action is turned into an exception so it takes the same IOFailed
                        // and Stop path as a write failure.
                        if(action == null)
                        {
                            SLogger.LogError( "Action is null" );
                            throw new Exception("Action is null");
                        }
                        if ( _isReplay )
                        {
                            // Because _isBenchmarkRun is set before the send check below, the
                            // login action itself is never written to the stream in replay mode.
                            if ( action.ProtoActionType == protocol.pMessage.Type.LOGIN_ACTION )
                            {
                                _benchmark.Start();
                                _isBenchmarkRun = true;
                            }

                            if ( action.ProtoActionType == protocol.pMessage.Type.SUBSCRIBE_CHUNKS_ACTION )
                            {
                                foreach ( var position in action.Msg.subscribe_chunks_action.chunk_positions )
                                {
                                    ( _benchmark as IBenchmarkReplay ).LoadChunk( new Planet.Tools.Map.Vector2i( position.x,
                                                                                                  position.z ) );
                                }
                            }

                            if ( action.ProtoActionType == protocol.pMessage.Type.LOGOUT_ACTION )
                            {
                                _benchmark.Finish();
                            }
                        }
                        else
                        {
                            // In recording mode the login action starts the benchmark but is still
                            // sent normally.
                            if ( action.ProtoActionType == protocol.pMessage.Type.LOGIN_ACTION )
                            {
                                _benchmark.Start();
                            }
                        }

                      
                        // ActionSent fires only for actions that were actually serialized to the
                        // stream.
                        if ( !_isBenchmarkRun )
                        {
                            ProtoMessageSerializer.Serialize( _stream, action );
                            if ( ActionSent != null )
                            {
                                ActionSent( action );
                            }
                        }

                      
                    }
                    catch ( Exception e )
                    {
                        SLogger.LogError( e.ToString() );
                        if ( IOFailed != null )
                        {
                            IOFailed();
                        }
                        Stop();
                    }
                }

                _waitSync.WaitOne();
            }

            // Passes the signal on in case a newer writer thread was meant to receive it.
            _waitSync.Set();
        }

        public void Start()
        {
            
            if ( _stream == null )
            {
                throw new Exception( "NetworkWriter (stream not initialize)" );
            }
            
            _benchmark = _benchmarkFactory.Create();
            _isReplay = _benchmark is BenchmarkReplay;
            
            _shouldRun = true;
            _thread    = new Thread( Write );
            _thread.Start();
        }

        /// <summary>
        /// The queue is cleared under the same lock Send uses, and the signal then wakes a waiting
        /// writer so it sees the cleared run flag and exits.
        /// </summary>
        public void Stop()
        {
            _shouldRun = false;

            lock ( _queue )
            {
                _queue.Clear();
            }

            _waitSync.Set();
            _stream = null;
        }

        public void SetStream( Stream stream )
        {
            _stream = stream;
        }
        

        /// <summary>
        /// Can be called before Start. Queued actions wait until a writer thread drains them, and
        /// Set wakes that thread if it is waiting.
        /// </summary>
        public void Send( ProtoAction action )
        {
            lock ( _queue )
            {
                _queue.Enqueue( action );
            }

            _waitSync.Set();
        }
    }
}
