using System;
using System.Diagnostics;
using System.IO;
using Planet.Tools.Map;

namespace Planet.Service.Benchmark
{
    /// <summary>
    /// Writes a benchmark run to a file in the persistent data folder: from Start to Finish every
    /// server event, user input and chunk data is stored with the milliseconds since Start, so
    /// BenchmarkReplay can play the run back at the same pace. Record layout: data type (int),
    /// time stamp (long), chunk x and z (two ints, chunk data only), length (int), the bytes.
    /// </summary>
    public class BenchmarkRecord : IBenchmarkRecord
    {
        public static readonly string FilePath = System.IO.Path.Combine(UnityEngine.Application.persistentDataPath, "Benchmark", "benchmark.dat");

        private readonly object _lock = new object();
        private readonly Stopwatch _stopwatch = new Stopwatch();
        private BinaryWriter _writer;

        public event Action BenchmarkFinish;
        public event Action BenchmarkStart;

        public bool IsFinish { get; private set; }

        public void Finish()
        {
            lock (_lock)
            {
                if (_writer == null)
                {
                    return;
                }

                _writer.Close();
                _writer = null;
                _stopwatch.Stop();
                IsFinish = true;
            }

            BenchmarkFinish?.Invoke();
        }

        public void RecordChunkDataEvent(byte[] data, Vector2i position)
        {
            Write(BenchmarkDataType.ChunkEvents, data, position);
        }

        public void RecordServerEvent(byte[] data)
        {
            Write(BenchmarkDataType.ServerEvent, data, null);
        }

        public void RecordUserInputEvent(byte[] data)
        {
            Write(BenchmarkDataType.InputEvent, data, null);
        }

        /// <summary>
        /// Starts a new record over the previous one; a second Start while recording is ignored.
        /// </summary>
        public void Start()
        {
            lock (_lock)
            {
                if (_writer != null)
                {
                    return;
                }

                Directory.CreateDirectory(System.IO.Path.GetDirectoryName(FilePath));
                _writer = new BinaryWriter(File.Create(FilePath));
                IsFinish = false;
                _stopwatch.Restart();
            }

            BenchmarkStart?.Invoke();
        }

        /// <summary>
        /// Data given outside a run is not kept.
        /// </summary>
        private void Write(BenchmarkDataType type, byte[] data, Vector2i? position)
        {
            lock (_lock)
            {
                if (_writer == null)
                {
                    return;
                }

                _writer.Write((int)type);
                _writer.Write(_stopwatch.ElapsedMilliseconds);
                if (position.HasValue)
                {
                    _writer.Write(position.Value.X);
                    _writer.Write(position.Value.Z);
                }

                _writer.Write(data.Length);
                _writer.Write(data);
            }
        }
    }
}
