using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;
using Zenject;

namespace Planet.Tests
{
	/// <summary>
	/// Boots the game as the host does, in a fresh engine scene with its own data folder, and runs
	/// its frames.
	/// </summary>
	public static class GameHarness
	{
		/// <summary>
		/// Fresh player prefs and saves, and a region outside the EU (no consent window waits),
		/// then the host's scene and SceneContext. Returns the scene's container.
		/// </summary>
		public static DiContainer Boot()
		{
			var dataPath = Path.Combine(Path.GetTempPath(), "planet-test-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dataPath);
			Environment.SetEnvironmentVariable("PLANET_DATA_PATH", dataPath);
			CultureInfo.CurrentCulture = new CultureInfo("en-US");
			EngineLoop.Reset();
			return Host.Program.Boot().Container;
		}

		/// <summary>
		/// Runs frames until done() holds or the seconds run out; returns done().
		/// </summary>
		public static bool RunUntil(Func<bool> done, double seconds)
		{
			var clock = Stopwatch.StartNew();
			while (!done() && clock.Elapsed.TotalSeconds < seconds)
			{
				RunFrames(1);
			}

			return done();
		}

		public static void RunFrames(int n)
		{
			for (var i = 0; i < n; i++)
			{
				EngineLoop.RunFrame();
				Thread.Sleep(10);
			}
		}
	}
}
