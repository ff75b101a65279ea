/*
 * Adapts a UDT socket handle to the Stream API for reading and writing. Data is copied through
 * fixed unmanaged buffers, allocated per instance: 10000 bytes for reads and 5000 for writes. Only
 * Read and Write move data, and after Close both throw IOException.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Planet.Service.Network
{
	internal class UdtStream: Stream
	{
		private const int ReadBufferSize = 10000;
		private const int WriteBufferSize = 5000;
		private readonly IntPtr _readBuffer = Marshal.AllocHGlobal(ReadBufferSize);
		private readonly IntPtr _writeBuffer = Marshal.AllocHGlobal(WriteBufferSize);
		private readonly int _udtHandle;
		private bool _closed;

		public override bool CanRead
		{
			get { return !_closed; }
		}

		public override bool CanSeek
		{
			get { throw new NotImplementedException(); }
		}

		public override bool CanWrite
		{
			get { return !_closed; }
		}

		public override long Length
		{
			get { throw new NotImplementedException(); }
		}

		/// <summary>
		/// Plain storage that is not tied to the socket; nothing here reads or updates it.
		/// </summary>
		public override long Position { get; set; }

		public UdtStream(int udtHandle)
		{
			_udtHandle = udtHandle;
			_closed = false;
		}

		public override void Close()
		{
			base.Close();
			_closed = true;
		}

		public override void Flush()
		{
			throw new NotImplementedException();
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			if (_closed)
			{
                throw new IOException("Read on closed socket not available");
            }

			// One call returns at most 10000 bytes: a request for 16384 gets up to 10000, so
			// callers must loop for larger reads.
			int readLength = UDTWrapper.UDTWrapper._RecvData(_udtHandle, _readBuffer, Math.Min(count, ReadBufferSize));

			// A zero or negative receive result throws instead of returning 0, so end of stream
			// shows up as an IOException.
			if (readLength <= 0)
			{
                throw new IOException("Read length less than or equal 0");
            }

			Marshal.Copy(_readBuffer, buffer, offset, readLength);

			return readLength;
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			throw new NotImplementedException();
		}

		public override void SetLength(long value)
		{
			throw new NotImplementedException();
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			if (_closed)
			{
                throw new IOException("Read on closed socket not available");
			}

		    // At most WriteBufferSize bytes (5000) are copied and sent per chunk; larger
		    // counts go out in several chunks.
		    while (count > 0)
		    {
		        int writeLength = Math.Min(count, WriteBufferSize);
		        Marshal.Copy(buffer, offset, _writeBuffer, writeLength);
                UDTWrapper.UDTWrapper._SendData(_udtHandle, _writeBuffer, writeLength);
		        offset += writeLength;
		        count -= writeLength;
		    }
        }
	}
}
