/*
 * Reads server events from a network stream on a dedicated thread and, once a room has been
 * entered, records each raw message into a benchmark record. SetStream must be called before
 * Start. Start creates the record through the factory and spawns the reader thread; Stop clears
 * the run flag and the stream so the loop ends. Each parsed event goes through TryWrite first, is
 * then queued on the thread controller for processing, and is finally raised through EventReceived
 * on the reader thread. Recording switches on at a qualifying room data event and off at a
 * successful logout.
 */
using System;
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
    public class BenchmarkNetworkReaderRecord: INetworkReader, INetworkProcessor, IReleasable
    {
        private readonly IGenericFactory<IBenchmark> _benchmarkFactory;
        private readonly IProcessEventService _processEventService;
        private readonly IProtoEventParser     _protoEventParser;
        private readonly IThreadController     _threadController;
        
        /// <summary>
        /// Stop sets this false, which ends the read loop after its current pass; Start sets it
        /// true again.
        /// </summary>
        private bool     _shouldRun = true;
        /// <summary>
        /// Set by TryWrite at the first room data event that has both a room and a player, and
        /// cleared at logout; while it is set, every event is recorded.
        /// </summary>
        private bool _isNeedWrite;
        private Stream   _stream;
        private Thread   _thread;

        private readonly WrldSerializer _wrldSerializer = new WrldSerializer();
       
        private IBenchmarkRecord _benchmarkRecord;

        public BenchmarkNetworkReaderRecord( IProtoEventParser protoEventParser, IThreadController threadController, IProcessEventService processEventService, IGenericFactory<IBenchmark> benchmarkFactory )
        {
            _protoEventParser = protoEventParser;
            _threadController = threadController;
            _processEventService = processEventService;
            _benchmarkFactory = benchmarkFactory;

        }

        /// <summary>
        /// Stops the reader and drops all subscribers to both events; returns null instead of a
        /// list.
        /// </summary>
        public System.Collections.Generic.IList<Zenjector.Interface.IReleasable> Release() {
            Stop();
            EventReceived = null;
            IOFailed      = null;
            return null;
        }
        
        
        public event Action                     IOFailed;
        public event Action<ProtoEvent> EventReceived;

        

        private void Read()
        {
            // The thread identity check lets a reader thread left over from an earlier Start leave
            // its loop once Start has replaced _thread with a newer one.
            while ( _shouldRun && _thread == Thread.CurrentThread )
            {
                ProtoEvent protoEvent = null;

                try
                {
                    if ( _stream == null )
                    {
                        break;
                    }

                    // Parse blocks on the stream. After it returns, the thread check is repeated
                    // so a superseded thread neither records nor queues the event.
                    protoEvent = _protoEventParser.Parse( _stream );
                    if ( _thread != Thread.CurrentThread )
                    {
                        break;
                    }
                    TryWrite(protoEvent);
                    if (protoEvent != null)
                    {
                        _threadController.AddTask( () => { protoEvent.ProcessEvent( _processEventService ); },
                                                                            protoEvent.EventPriority,
                                                                            protoEvent.TaskType,
                                                                            false );
                    }
                }
                catch
                {
                    // On failure a superseded thread just exits. The current thread reports
                    // IOFailed and calls Stop, and the cleared run flag ends the loop after the
                    // logging step below.
                    if ( _thread != Thread.CurrentThread )
                    {
                        break;
                    }
                    if ( IOFailed != null )
                    {
                        IOFailed();
                    }
                    Stop();
                }

                // Runs even after a failure, in which case protoEvent is null and an error is
                // logged; exceptions thrown by EventReceived subscribers are logged and do not end
                // the loop.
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

        protected void TryWrite( ProtoEvent protoEvent )
        {

            if ( protoEvent == null )
            {
                return;
            }
            // Recording begins only when a room data event carries both a room and a player, and
            // that event is itself the first one recorded.
            if (protoEvent.Message.type == protocol.pMessage.Type.ROOM_DATA_EVENT && protoEvent.Message.room_data_event.room != null && protoEvent.Message.room_data_event.player != null )
            {
                _isNeedWrite = true;
            }
            

            if ( _isNeedWrite && _benchmarkRecord != null)
            {
                using ( var memoryStream = new MemoryStream() )
                {
                    // The message is serialized again with a 4-byte big-endian length prefix, so
                    // each recorded byte array starts with its own length.
                    _wrldSerializer.SerializeWithLengthPrefix( memoryStream,
                                                               protoEvent.Message,
                                                               typeof( protocol.pMessage ),
                                                               ProtoBuf.PrefixStyle.Fixed32BigEndian,
                                                               0
                                                             ); //тут пытаемся сериализоваться

                    // Serialization leaves the position at the end, so the stream is rewound
                    // before its prefix and payload are copied into bytes.
                    memoryStream.Position = 0;
                    var bytes = new byte[memoryStream.Length];
                    memoryStream.Read( bytes, 0, bytes.Length );
                    if ( protoEvent.Message.type == protocol.pMessage.Type.CHUNK_DATA_EVENT )
                    {
                        // Chunk data is stored together with its x and z chunk coordinates; every
                        // other message is stored as a plain server event.
                        var chunkPosition = new Planet.Tools.Map.Vector2i( protoEvent.Message.chunk_data_event.chunk_position.x,
                                                                protoEvent.Message.chunk_data_event.chunk_position.z );
                        _benchmarkRecord.RecordChunkDataEvent( bytes, chunkPosition );
                    }
                    else
                    {
                        _benchmarkRecord.RecordServerEvent( bytes );
                    }
                    
                }
                
            
            }
            // When recording was on, the logout event itself is recorded by the block above before
            // recording stops and the record is finished.
            if (protoEvent.Message.type == protocol.pMessage.Type.LOGOUT_SUCCEEDED_EVENT)
            {
                _isNeedWrite = false;
                _benchmarkRecord.Finish();
            }
        }

        public void Start()
        {
            if ( _stream == null )
            {
                throw new Exception( "NetworkReader (stream not initialize)" );
            }
            // The factory result is cast to IBenchmarkRecord, so a factory that creates another
            // benchmark kind makes Start throw an InvalidCastException.
            _benchmarkRecord = (IBenchmarkRecord) _benchmarkFactory.Create();
            _shouldRun = true;
            _thread                                                       =  new Thread( Read );
            _thread.Start();
        }

        /// <summary>
        /// Does not join or interrupt the thread, so a Parse call already blocked on the old stream
        /// keeps waiting until it returns.
        /// </summary>
        public void Stop()
        {
            _shouldRun = false;
            _stream = null;
        }

        public void SetStream( Stream stream )
        {
            _stream = stream;
        }

        
    }
}
