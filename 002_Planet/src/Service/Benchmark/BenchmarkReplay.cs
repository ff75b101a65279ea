using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Planet.Tools.Map;

namespace Planet.Service.Benchmark
{
    /// <summary>
    /// Plays back the run stored by BenchmarkRecord: after Start, server events and user inputs
    /// become due at the time they were recorded and each is handed out once; the recorded data
    /// of a chunk is handed out as soon as the chunk is asked for.
    /// </summary>
    public class BenchmarkReplay : IBenchmarkReplay
    {
        /// <summary>
        /// Guards every queue and flag. Events are raised only after the lock is released, so
        /// handlers never run while holding it.
        /// </summary>
        private readonly object _lock = new object();
        private readonly Stopwatch _stopwatch = new Stopwatch();
        private readonly Queue<BenchmarkData> _serverData = new Queue<BenchmarkData>();
        private readonly Queue<BenchmarkData> _inputData = new Queue<BenchmarkData>();
        private readonly Dictionary<Vector2i, List<BenchmarkData>> _chunkData = new Dictionary<Vector2i, List<BenchmarkData>>();
        private readonly List<BenchmarkData> _requestedChunks = new List<BenchmarkData>();
        private bool _isLoaded;

        public event Action BenchmarkFinish;
        public event Action BenchmarkStart;

        public bool IsFinish { get; private set; }

        /// <summary>
        /// A second call, or a call before Start, does nothing and raises no event.
        /// </summary>
        public void Finish()
        {
            lock (_lock)
            {
                if (!_stopwatch.IsRunning)
                {
                    return;
                }

                _stopwatch.Stop();
                IsFinish = true;
            }

            BenchmarkFinish?.Invoke();
        }

        public List<BenchmarkData> GetCurrentInputData()
        {
            lock (_lock)
            {
                // Input has no extra list, so before Start or after Finish this returns null.
                return TakeDue(_inputData, null);
            }
        }

        /// <summary>
        /// Null when nothing is due yet.
        /// </summary>
        public List<BenchmarkData> GetCurrentServerData()
        {
            lock (_lock)
            {
                // Chunk data asked for through LoadChunk comes first and is handed out even before
                // Start, followed by the server events that are due.
                return TakeDue(_serverData, _requestedChunks);
            }
        }

        public void LoadChunk(Vector2i position)
        {
            lock (_lock)
            {
                // LoadChunk may be called before Start, so it reads the record itself.
                Load();
                List<BenchmarkData> chunkData;
                if (_chunkData.TryGetValue(position, out chunkData))
                {
                    // Each request queues the chunk's data again, so a chunk asked for twice is
                    // handed out twice.
                    _requestedChunks.AddRange(chunkData);
                }
            }
        }

        public void Start()
        {
            lock (_lock)
            {
                if (_stopwatch.IsRunning)
                {
                    return;
                }

                // Load runs only once, so a Start after Finish goes on with what the queues still
                // hold, timed again from zero.
                Load();
                IsFinish = false;
                _stopwatch.Restart();
            }

            BenchmarkStart?.Invoke();
        }

        /// <summary>
        /// Reads the whole record once; without a record there is nothing to replay.
        /// </summary>
        private void Load()
        {
            if (_isLoaded)
            {
                return;
            }

            // Set before the file check, so a missing record is not looked for again.
            _isLoaded = true;
            if (!File.Exists(BenchmarkRecord.FilePath))
            {
                return;
            }

            // Record layout: int32 type, int64 time stamp, two int32 chunk coordinates for
            // ChunkEvents only, int32 length, then that many bytes. The header is 24 bytes for a
            // chunk record and 16 for the others.
            using (var reader = new BinaryReader(File.OpenRead(BenchmarkRecord.FilePath)))
            {
                while (reader.BaseStream.Position < reader.BaseStream.Length)
                {
                    var type = (BenchmarkDataType)reader.ReadInt32();
                    var timeStamp = reader.ReadInt64();
                    var position = type == BenchmarkDataType.ChunkEvents
                        ? new Vector2i(reader.ReadInt32(), reader.ReadInt32())
                        : Vector2i.Zero;
                    var length = reader.ReadInt32();
                    var data = new BenchmarkData(timeStamp, length, reader.ReadBytes(length));

                    // Records of any other type are read and dropped.
                    switch (type)
                    {
                        case BenchmarkDataType.ServerEvent:
                            _serverData.Enqueue(data);
                            break;
                        case BenchmarkDataType.InputEvent:
                            _inputData.Enqueue(data);
                            break;
                        case BenchmarkDataType.ChunkEvents:
                            List<BenchmarkData> chunkData;
                            if (!_chunkData.TryGetValue(position, out chunkData))
                            {
                                chunkData = new List<BenchmarkData>();
                                _chunkData.Add(position, chunkData);
                            }

                            chunkData.Add(data);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the extra entries, then clears them, followed by queue entries stamped at or
        /// before the elapsed milliseconds. For example, at 1500 ms entries stamped 1000 and 1500
        /// are taken and 1501 waits. Returns null when nothing is taken.
        /// </summary>
        private List<BenchmarkData> TakeDue(Queue<BenchmarkData> queue, List<BenchmarkData> extra)
        {
            List<BenchmarkData> result = null;

            if (extra != null && extra.Count > 0)
            {
                result = new List<BenchmarkData>(extra);
                extra.Clear();
            }

            if (!_stopwatch.IsRunning)
            {
                return result;
            }

            var now = _stopwatch.ElapsedMilliseconds;
            // Stops at the first entry that is not due, so an entry stamped earlier but queued
            // behind it waits as well.
            while (queue.Count > 0 && queue.Peek().TimeStamp <= now)
            {
                if (result == null)
                {
                    result = new List<BenchmarkData>();
                }

                result.Add(queue.Dequeue());
            }

            return result;
        }
    }
}
