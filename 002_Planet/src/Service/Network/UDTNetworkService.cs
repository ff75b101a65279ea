/*
 * Connects through the native UDT library in one synchronous call. It creates a socket, resolves
 * the host and connects to the first resolved address. It then hands a UdtStream over the socket
 * handle to the main thread and reports success there. Any failure becomes OnConnectionFailed,
 * except a missing native library, which is logged to analytics and rethrown.
 */
using System;
using System.Net;
using Planet.Enums;
using Planet.Enums.Thread;
using Planet.Tools;
using UDTWrapper;

namespace Planet.Service.Network
{
	public class UDTNetworkService: NetworkService
	{
		private int _udtHandle;

		public override int SocketHandle
		{
			get
			{
				// Reads -1 after CloseSocket.
				return _udtHandle;
			}
		}

		public UDTNetworkService(int connectTimeout, int receiveTimeout, int sendTimeout,
			Planet.Controller.IThreadController threadController, INetworkReader networkReader, INetworkWriter networkWriter) 
			: base(connectTimeout, receiveTimeout, sendTimeout, threadController, networkReader, networkWriter)
		{
		}

		public override void CloseSocket()
		{
			SLogger.LogToReport(SLogger.LogComponents.Network, string.Format("Closing UDT socket: {0}",  _udtHandle));
			UDTWrapper.UDTWrapper._CloseSocket(_udtHandle);
			SLogger.LogToReport(SLogger.LogComponents.Network, string.Format("UDT socket: {0} closed", _udtHandle));
			_udtHandle = -1;
		}

		public override void Connect(string host, int port)
		{
			try
			{
				if (string.IsNullOrEmpty(host))
				{
					throw new ArgumentNullException("host");
				}

				SLogger.Log(SLogger.LogComponents.Network, () => string.Format("Connecting to: {0}:{1} using {2}", host, port, this), true);
				_udtHandle = UDTWrapper.UDTWrapper._CreateSocket();
				SLogger.Log(SLogger.LogComponents.Network, () => "Create UDT socket: " + _udtHandle, true);
				// A positive handle means the socket was created; zero or below is treated as
				// failure.
				if (_udtHandle > 0)
				{
                    // Only the first resolved address is tried, unlike the TCP service.
                    var address = Dns.GetHostAddresses(host)[0].ToString();

					// A non-negative result means the socket connected.
					if (UDTWrapper.UDTWrapper._Connect(_udtHandle, address, port) >= 0)
					{
						ThreadController.AddTaskToMainThread(() =>
						{
							ReadWriteStream = new UdtStream(_udtHandle);
							OnConnectionSuccessful();
						}, false, TaskType.Default);
					}
					else
					{
						throw new Exception("Can't connect over UDT!!!");
					}
				}
				else
				{
					throw new Exception("Can't create UDT socket!!!");
				}		
			}
			catch (DllNotFoundException)
			{
				// OnUDTDllNotFound is raised only in debug builds; the analytics event and the
				// rethrow happen in every build.
				if (DeviceInfo.IsDebugBuild)
				{
					OnUDTDllNotFound();
				}
				AnalyticsWrapper.LogEvent("UDT_DllNotFoundException");
				throw;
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
			return ConnectionType.Udt.ToString().ToUpper();
		}
	}
}
