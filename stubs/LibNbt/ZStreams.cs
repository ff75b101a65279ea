// Stand-in for the zlib streams that ship with the LibNbt library (namespace LibNbt): ZInputStream
// inflates and ZOutputStream deflates zlib data, on .NET's ZLibStream.
using System.IO;
using System.IO.Compression;

namespace LibNbt
{
    public class ZInputStream : Stream
    {
        private readonly ZLibStream _inner;

        public ZInputStream(Stream input)
        {
            _inner = new ZLibStream(input, CompressionMode.Decompress);
        }

        public override bool CanRead { get { return true; } }
        public override bool CanSeek { get { return false; } }
        public override bool CanWrite { get { return false; } }
        public override long Length { get { throw new System.NotSupportedException(); } }
        public override long Position { get { throw new System.NotSupportedException(); } set { throw new System.NotSupportedException(); } }
        public override void Flush() { }
        public override int Read(byte[] buffer, int offset, int count) { return _inner.Read(buffer, offset, count); }
        public override long Seek(long offset, SeekOrigin origin) { throw new System.NotSupportedException(); }
        public override void SetLength(long value) { throw new System.NotSupportedException(); }
        public override void Write(byte[] buffer, int offset, int count) { throw new System.NotSupportedException(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    public class ZOutputStream : Stream
    {
        private readonly ZLibStream _inner;

        /// <summary>Level 0 stores, 1 to 3 favour speed, above that the smallest size; closing finishes the data and closes the output.</summary>
        public ZOutputStream(Stream output, int level)
        {
            // Levels 1 to 3 all give Fastest and 4 to 9 SmallestSize here, where zlib gives each
            // level from 0 to 9 its own setting.
            var compression = level == 0 ? CompressionLevel.NoCompression
                : level <= 3 ? CompressionLevel.Fastest : CompressionLevel.SmallestSize;
            _inner = new ZLibStream(output, compression);
        }

        public override bool CanRead { get { return false; } }
        public override bool CanSeek { get { return false; } }
        public override bool CanWrite { get { return true; } }
        public override long Length { get { throw new System.NotSupportedException(); } }
        public override long Position { get { throw new System.NotSupportedException(); } set { throw new System.NotSupportedException(); } }
        public override void Flush() { _inner.Flush(); }
        public override int Read(byte[] buffer, int offset, int count) { throw new System.NotSupportedException(); }
        public override long Seek(long offset, SeekOrigin origin) { throw new System.NotSupportedException(); }
        public override void SetLength(long value) { throw new System.NotSupportedException(); }
        public override void Write(byte[] buffer, int offset, int count) { _inner.Write(buffer, offset, count); }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
