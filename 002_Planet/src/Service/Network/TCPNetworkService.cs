/*
 * Opens a TCP connection by resolving the host to all its addresses and trying them one at a time
 * until one connects or the list runs out. Each attempt starts an asynchronous connect and a
 * background watchdog thread. The watchdog closes the socket after ConnectTimeout and moves on to
 * the next address. The connect callback finishes on the main thread: it stores the client and its
 * stream and reports success, or else advances or reports failure. The watchdog, the callback and
 * TryConnect all share _index and _connectingClient, which together decide which attempt is
 * current.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Planet.Enums;
using Planet.Enums.Thread;
using Planet.Tools;

namespace Planet.Service.Network
{
	public class TCPNetworkService: NetworkService
	{
		private string _hostName;
		private int _index;
		private IPAddress[] _ipAddresses;
		private int _port;
		private TcpClient _tcpClient;
		private TcpClient _connectingClient;

		public override int SocketHandle
		{
			get
			{
				// -1 means there is no connected client yet; _tcpClient is set only in the connect
				// callback.
				if (_tcpClient == null || _tcpClient.Client == null)
				{
					return -1;
				}
				return (int) _tcpClient.Client.Handle;
			}
		}

		public TCPNetworkService(int connectTimeout, int receiveTimeout, int sendTimeout,
			Controller.IThreadController threadController, INetworkReader networkReader, INetworkWriter networkWriter) 
			: base(connectTimeout, receiveTimeout, sendTimeout, threadController, networkReader, networkWriter)
		{
		}

		public override void CloseSocket()
		{
			if (_tcpClient != null)
			{
				SLogger.LogToReport(SLogger.LogComponents.Network, "Close TCP socket: " + (_tcpClient.Client == null ? string.Empty :_tcpClient.Client.Handle.ToString()));
				_tcpClient.Close();
				SLogger.LogToReport(SLogger.LogComponents.Network, "TCP socket closed");
			}
		}

		public override void Connect(string host, int port)
		{
			_port = port;
			_hostName = host;
			try
			{                
                SLogger.Log(SLogger.LogComponents.Network, () => "Start connect to " + _hostName + " over TCP", false);
				// An empty host, like a DNS failure, is reported through OnConnectionFailed
				// instead of being thrown to the caller.
				if (string.IsNullOrEmpty(_hostName))
				{
					throw new InvalidOperationException("_host field is null or empty");
				}
				SLogger.Log(SLogger.LogComponents.Network, () => string.Format("Connecting to: {0}:{1} using {2}", host, port, this), true);
				_ipAddresses = Dns.GetHostAddresses(_hostName);
				_index = 0;
				TryConnect();
			}
			catch (Exception ex)
			{
				SLogger.LogError(string.Format("Connection over {0} exception: {1}", this,
					ex), false);
				OnConnectionFailed();
			}
		}

		public override string ToString()
		{
			return ConnectionType.Tcp.ToString().ToUpper();
		}

		//is called in thread
		private void ConnectCallback(IAsyncResult ar)
		{
			ThreadController.AddTaskToMainThread(() =>
			{
				try
				{
					var client = (TcpClient) ar.AsyncState;
					_tcpClient = client;
					_tcpClient.EndConnect(ar);
					ReadWriteStream = _tcpClient.GetStream();
					OnConnectionSuccessful();
				}
				catch(NullReferenceException) {
                    // A NullReferenceException reports failure only when no further address
                    // remains; otherwise it is dropped.
                    if (_index >= _ipAddresses.Length - 1)
                    {
						SLogger.LogError(SLogger.LogComponents.Network, "Connect Timeout", false);
						OnConnectionFailed();
                    }
				}
				catch (Exception ex)
				{
					// While other addresses remain, move on to the next one unless the timeout thread
					// already closed this socket and advanced (then EndConnect throws a cancelled
					// SocketException); only one failure reaches the state machine.
					if (_index < _ipAddresses.Length - 1)
					{
						// Example with two addresses: if the watchdog has already closed the first
						// socket and started the second, _connectingClient holds the new client,
						// so this stale callback returns without advancing again.
						if (ar.AsyncState == _connectingClient)
						{
							((TcpClient) ar.AsyncState).Close();
							_index++;
							TryConnect();
						}
						return;
					}
					SLogger.LogError(_hostName, false);
					SLogger.LogException(ex, false);
					OnConnectionFailed();
				}
			}, false, TaskType.Connection);
		}

		private void TryConnect()
		{
			// Past the end of the list the attempt is dropped silently. When the watchdog times
			// out the last address, the failure is reported when that socket's callback runs.
			if (_index >= _ipAddresses.Length)
				return;
			var socket = new TcpClient(_ipAddresses[_index].AddressFamily)
			{
				ReceiveTimeout = ReceiveTimeout, 
				SendTimeout = SendTimeout,
				NoDelay = true
			};
			_connectingClient = socket;
			SLogger.Log(SLogger.LogComponents.Network, () => "Create TCP socket: " + socket.Client.Handle + " AddressFamily: " + _ipAddresses[_index].AddressFamily, false);
			SLogger.LogToReport(SLogger.LogComponents.Network, "Create TCP socket: " + socket.Client.Handle + " AddressFamily: " + _ipAddresses[_index].AddressFamily);
			try
			{
			    var address = _ipAddresses[_index].ToString();
                socket.Client.Blocking =  true;
                var result = socket.BeginConnect(address, _port, ConnectCallback, socket);
			    var thread = new Thread(delegate ()
			    {
			        // WaitOne returns true once the connect completes, whether it succeeded or
			        // not, so the watchdog acts only on a real timeout.
			        if (result.AsyncWaitHandle.WaitOne(ConnectTimeout)) return;
			        socket.Close();
			        _index++;
			        TryConnect();
			    }) { IsBackground = true };
			    thread.Start();
			}
			catch (Exception ex)
			{
				SLogger.LogException(ex, false);
				// A synchronous failure moves straight to the next address, or reports failure if
				// this was the last one.
				if (_index < _ipAddresses.Length - 1)
				{
					socket.Close();
					_index++;
					TryConnect();
				}
				else
				{
					OnConnectionFailed();
				}
			}
		}
	}
}
