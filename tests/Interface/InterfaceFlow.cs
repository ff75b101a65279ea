using System;
using System.Net;
using System.Net.Sockets;
using Planet.Tools;
using UnityEngine;

namespace Planet.Tests.Interface
{
	/// <summary>
	/// What these tests need beyond GameHarness: a closed port, a debug build.
	/// </summary>
	internal static class InterfaceFlow
	{
		public const string MainMenuPath = "UIRoot/MainMenu/MainMenu(Clone)/";

		/// <summary>
		/// A port on this machine that nothing listens on.
		/// </summary>
		public static int ClosedPort()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			var port = ((IPEndPoint) listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		/// <summary>
		/// Runs what follows as a debug build. The engine answers Debug.isDebugBuild from
		/// PLANET_DEBUG_BUILD; the game reads it into DeviceInfo once a process, so the flag is
		/// read again here. Disposing puts both back.
		/// </summary>
		public static IDisposable DebugBuild()
		{
			var variable = Environment.GetEnvironmentVariable("PLANET_DEBUG_BUILD");
			var wasDebugBuild = DeviceInfo.IsDebugBuild;
			Environment.SetEnvironmentVariable("PLANET_DEBUG_BUILD", "1");
			DeviceInfo.IsDebugBuild = Debug.isDebugBuild;
			return new Restore(() =>
			{
				Environment.SetEnvironmentVariable("PLANET_DEBUG_BUILD", variable);
				DeviceInfo.IsDebugBuild = wasDebugBuild;
			});
		}

		private sealed class Restore : IDisposable
		{
			private readonly Action _action;

			public Restore(Action action)
			{
				_action = action;
			}

			public void Dispose()
			{
				_action();
			}
		}
	}
}
