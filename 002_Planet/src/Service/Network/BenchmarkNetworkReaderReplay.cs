/*
 * Feeds the client either live server events or recorded ones, and switches from live to recorded
 * when a replay benchmark signals that it has begun. Start needs a stream from SetStream. It
 * creates the replay benchmark through the factory, hooks its start and finish events and runs
 * ServerRead, which parses the live stream. When BenchmarkStart fires, StartReplay detaches the
 * live stream and starts Read, which pulls recorded byte buffers from the benchmark, parses them
 * one at a time and queues their processing on the thread controller. BenchmarkFinish and Stop
 * both clear the run flag that both loops check.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Planet.Controller;
using Planet.Model.Network.Protobuf;
using Planet.Model.Network.Protobuf.Event;
using Planet.Service.Benchmark;
using Planet.Tools;
using Zenjector.Interface;

namespace Planet.Service.Network
{
    public class BenchmarkNetworkReaderReplay : INetworkReader, INetworkProcessor, IReleasable
    {
        private readonly IGenericFactory<IBenchmark> _benchmarkFactory;
        private readonly IProcessEventService _processEventService;
        private readonly IProtoEventParser _protoEventParser;
        private readonly IThreadController _threadController;
        /// <summary>
        /// Holds recorded buffers pulled from the benchmark until Read parses them, one per outer
        /// pass; cleared when the benchmark finishes.
        /// </summary>
        private readonly Queue<BenchmarkData> _events = new Queue<BenchmarkData>();
        
        /// <summary>
        /// Shared by the live loop and the replay loop; clearing it ends whichever loop is running
        /// after its current pass.
        /// </summary>
        private bool      _shouldRun = true;
        private Stream    _stream;
        private Thread    _thread;
      
        private IBenchmarkReplay _benchmark;

        public BenchmarkNetworkReaderReplay( IProtoEventParser protoEventParser, IThreadController threadController, IProcessEventService processEventService, IGenericFactory<IBenchmark> benchmarkFactory )
        {
            _protoEventParser = protoEventParser;
            _threadController = threadController;
            _processEventService = processEventService;
            _benchmarkFactory = benchmarkFactory;

        }

        public System.Collections.Generic.IList<Zenjector.Interface.IReleasable> Release() {
            Stop();
            EventReceived = null;
            IOFailed      = null;
            return null;
        }

        public event Action                     IOFailed;
        public event Action<ProtoEvent> EventReceived;

        


        /// <summary>
        /// Each outer pass polls the benchmark until at least one buffer is queued, parses exactly
        /// one and schedules its processing. The inner loop keeps polling without waiting while no
        /// recorded data is available.
        /// </summary>
        private void Read()
        {
            while ( _shouldRun )
            {
                ProtoEvent protoEvent = null;

                try
                {
                    while ( _shouldRun )
                    {
                        // New buffers are appended behind those still queued, so recorded order is
                        // kept across polls; a null list means there is nothing new yet.
                        var list = _benchmark.GetCurrentServerData();
                        if ( list != null )
                        {
                            foreach ( var bytes in list )
                            {
                                _events.Enqueue( bytes );
                            }
                        }
                        if ( _events.Count > 0 )
                        {
                            // The buffer is parsed through a MemoryStream that wraps it, and break
                            // leaves the polling loop with the single event it produced.
                            using ( var memoryStream = new MemoryStream( _events.Dequeue().Buffer ) )
                            {
                                protoEvent = _protoEventParser.Parse( memoryStream );
                                break;
                            }
                        }                        
                    }

                    if (protoEvent != null)
                    {

                        _threadController.AddTask( () =>
                                                   {
                                                       protoEvent.ProcessEvent( _processEventService );
                                                       // The finish check runs inside the task after the
                                                       // logout event has been processed, so the benchmark
                                                       // ends only once the client has handled that event.
                                                       if ( protoEvent.Message.type == protocol.pMessage.Type.LOGOUT_SUCCEEDED_EVENT )
                                                       {
                                                           _benchmark.Finish();
                                                       }
                                                   }, protoEvent.EventPriority, protoEvent.TaskType, false );
                    }
                }
                catch ( ThreadAbortException threadAbortException )
                {
                    SLogger.LogForcibly( "Catch threadAbortException: " + threadAbortException );
                }
                catch ( IOException ioException )
                {
                    SLogger.LogForcibly( "Catch IOException: " + ioException );
                }
                catch ( Exception e )
                {
                    SLogger.LogForcibly( "Catch Exception: " + e );
                
                    if ( IOFailed != null )
                    {
                        IOFailed();
                    }
                    Stop();
                }

                // Exceptions thrown by EventReceived subscribers are logged and swallowed so the
                // replay loop continues.
                try
                {
                    if (protoEvent != null)
                    {
                        EventReceived?.Invoke( protoEvent );
                    }
                    else
                    {
                        SLogger.LogError( SLogger.LogComponents.Network, "Couldn't parse event" );
                    }

                }
                catch ( Exception ex )
                {
                    SLogger.LogException( SLogger.LogComponents.Network, ex );
                }
                
                
            }
        }

        /// <summary>
        /// Reads the live server stream until a replay starts. It leaves its loop when Stop or
        /// StartReplay clears _stream, when the run flag is cleared, or on an I/O error.
        /// </summary>
        private void ServerRead()
        {
            while ( _shouldRun )
            {
               

                ProtoEvent protoEvent = null;

                try
                {
                    if ( _stream == null )
                    {
                        break;
                    }

                    protoEvent = _protoEventParser.Parse( _stream );
                    if ( protoEvent != null )
                    {
                        _threadController.AddTask( () => { protoEvent.ProcessEvent( _processEventService ); },
                                                   protoEvent.EventPriority,
                                                   protoEvent.TaskType,
                                                   false );
                    }
                }
                catch ( ThreadAbortException threadAbortException )
                {
                    SLogger.LogForcibly( "Catch threadAbortException: " + threadAbortException );
                }
                catch ( IOException ioException )
                {
                    SLogger.LogForcibly( "Catch IOException: " + ioException );
                    IOFailed?.Invoke();
                    break;
                }
                catch ( Exception e )
                {
                    SLogger.LogForcibly( "Catch Exception: " + e );
                
                    if ( IOFailed != null )
                    {
                        IOFailed();
                    }
                    Stop();
                }

                try
                {
                    if (protoEvent != null)
                    {
                        EventReceived?.Invoke( protoEvent );
                    }
                    else
                    {
                        SLogger.LogError( SLogger.LogComponents.Network, "Couldn't parse event" );
                    }

                }
                catch ( Exception ex )
                {
                    SLogger.LogException( SLogger.LogComponents.Network, ex );
                }
                
                
            }
        }

        /// <summary>
        /// Runs on whichever thread raises BenchmarkStart, and Start must have run first because it
        /// creates the thread read here. Clearing _stream makes a still-running ServerRead exit at
        /// its next pass, after which the new Read thread drives all events from recorded data.
        /// </summary>
        public void StartReplay()
        {
            if ( _thread.IsAlive )
            {
                _stream = null;
            }

            _shouldRun = true;
            _thread                                                       =  new Thread( Read );
            _thread.Start();
            SLogger.LogForcibly( "Start Benchmark" );
        }

        public void Start()
        {
            
            if ( _stream == null )
            {
                throw new Exception( "NetworkReader (stream not initialize)" );
            }

            SLogger.LogForcibly( "Start and enable Replay" );
            // The factory result is cast to IBenchmarkReplay, so another benchmark kind makes
            // Start throw. Both handlers are attached before the live thread starts.
            _benchmark = (IBenchmarkReplay) _benchmarkFactory.Create();
            _benchmark.BenchmarkStart += StartReplay;
            
            _benchmark.BenchmarkFinish += BenchmarkOnBenchmarkFinish;
            _shouldRun = true;
            _thread                                                       =  new Thread( ServerRead );
            _thread.Start();
        }

        /// <summary>
        /// Clears the run flag only while the current thread is alive, and always drops recorded
        /// buffers that have not been parsed yet.
        /// </summary>
        private void BenchmarkOnBenchmarkFinish()
        {
            SLogger.LogForcibly( "Finish Benchmark" );
            if ( _thread.IsAlive )
            {
                _shouldRun = false;
            }

            _events.Clear();
        }

        /// <summary>
        /// Unhooks the benchmark events so a stopped reader no longer reacts to start or finish;
        /// the benchmark instance itself is kept.
        /// </summary>
        public void Stop()
        {
            SLogger.LogForcibly( "Stop and disable Replay" );
            if ( _benchmark != null )
            {
                _benchmark.BenchmarkStart -= StartReplay;
                _benchmark.BenchmarkFinish -= BenchmarkOnBenchmarkFinish;
            }
            _shouldRun = false;
            _stream    = null;
        }

        public void SetStream( Stream stream )
        {
            _stream = stream;
        }

        
    }
}
