// Stand-in for the native UDT transport plug-in (namespace UDTWrapper): the same calls on a plain TCP
// connection, so the byte stream the game reads and writes is carried for real.
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;

namespace UDTWrapper
{
    public static class UDTWrapper
    {
        private static readonly ConcurrentDictionary<int, Socket> Sockets = new ConcurrentDictionary<int, Socket>();
        private static int _lastHandle;

        /// <summary>A handle above zero.</summary>
        public static int _CreateSocket()
        {
            int handle = Interlocked.Increment(ref _lastHandle);
            Sockets[handle] = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp) { NoDelay = true };
            return handle;
        }

        /// <summary>0 once connected, -1 on failure.</summary>
        public static int _Connect(int handle, string address, int port)
        {
            Socket socket;
            if (!Sockets.TryGetValue(handle, out socket))
            {
                return -1;
            }
            try
            {
                socket.Connect(IPAddress.Parse(address), port);
                return 0;
            }
            catch (SocketException)
            {
                return -1;
            }
        }

        /// <summary>Waits for data; the count of bytes put into the buffer, or 0 or less once the link is broken.</summary>
        public static int _RecvData(int handle, IntPtr buffer, int length)
        {
            Socket socket;
            if (!Sockets.TryGetValue(handle, out socket))
            {
                return -1;
            }
            var bytes = new byte[length];
            try
            {
                int read = socket.Receive(bytes, 0, length, SocketFlags.None);
                Marshal.Copy(bytes, 0, buffer, read);
                return read;
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
            {
                return -1;
            }
        }

        /// <summary>The count of bytes sent, or -1 once the link is broken.</summary>
        public static int _SendData(int handle, IntPtr buffer, int length)
        {
            Socket socket;
            if (!Sockets.TryGetValue(handle, out socket))
            {
                return -1;
            }
            var bytes = new byte[length];
            Marshal.Copy(buffer, bytes, 0, length);
            try
            {
                return socket.Send(bytes, 0, length, SocketFlags.None);
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
            {
                return -1;
            }
        }

        public static int _CloseSocket(int handle)
        {
            Socket socket;
            if (!Sockets.TryRemove(handle, out socket))
            {
                return -1;
            }
            socket.Close();
            return 0;
        }
    }
}
