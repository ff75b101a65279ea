using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using Planet.Controller;
using Planet.Model.Options;
using Planet.Service.Configuration;
using UnityEngine;
using Xunit;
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
		/// No test reads or writes the player's own data folder: until the first Boot gives each test its
		/// own, the process has an empty one (the game reads "ISDB" from player prefs once a process).
		/// </summary>
		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void UseEmptyDataFolder()
		{
			Environment.SetEnvironmentVariable("PLANET_DATA_PATH", Path.Combine(Path.GetTempPath(), "planet-test-" + Guid.NewGuid().ToString("N")));
		}

		/// <summary>
		/// Fresh player prefs and saves, and a region outside the EU unless another culture is given
		/// (no consent window waits), then the host's scene and SceneContext. Returns the scene's container.
		/// </summary>
		public static DiContainer Boot(string culture = "en-US")
		{
			var dataPath = Path.Combine(Path.GetTempPath(), "planet-test-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dataPath);
			Environment.SetEnvironmentVariable("PLANET_DATA_PATH", dataPath);
			CultureInfo.CurrentCulture = new CultureInfo(culture);
			return Restart();
		}

		private static DiContainer s_Scene;

		/// <summary>
		/// Ends the scene and boots again with the same data folder and region, as a player starts the game again.
		/// A single-player world the ended scene left open stops autosaving and ticking, as its process would have
		/// ended: its save thread would go on writing its chunks and player into the save folder of the next scene's
		/// world, and its tick thread would read its chunks by the next scene's chunk height (the tutorial's 256)
		/// and log an IndexOutOfRangeException on every tick.
		/// </summary>
		public static DiContainer Restart()
		{
			s_Scene?.Resolve<Planet.Service.Singleplayer.IAutoSaver>().Stop();
			s_Scene?.Resolve<Planet.Service.Singleplayer.TickBlocksService.ITickBlocksService>().Stop();
			EngineLoop.Reset();
			return s_Scene = Host.Program.Boot().Container;
		}

		/// <summary>
		/// Boots with the game server stand-in on a free port: the start finds no server at the bundled
		/// port and offers the lost-connection dialog, whose Retry is taken once the configuration names
		/// the stand-in's port, as a player retries. Returns once logged in with the main menu shown.
		/// The caller stops the server (GameServer.Server.Stop()) when done.
		/// </summary>
		public static DiContainer BootOnline()
		{
			GameServer.Server.Start(0);
			return LogIn(Boot());
		}

		/// <summary>The rest of BootOnline, for a game booted otherwise with the server stand-in started.</summary>
		public static DiContainer LogIn(DiContainer container)
		{
			var account = container.Resolve<IAccount>();
			GameObject dialog = null;
			RunUntil(() => (dialog = GameObject.Find("UIRoot/ModalWindowsPanel/ThreeButtonsDialogWindow(Clone)")) != null && dialog.activeInHierarchy || account.IsLoggedIn, 60);
			if (!account.IsLoggedIn)
			{
				foreach (var server in container.Resolve<IConfigurationService>().Configuration.Servers)
				{
					server.Port = GameServer.Server.Port;
				}
				Click(dialog.transform.Find("PositiveButton").gameObject);
			}
			var mainMenu = container.Resolve<IViewControllerManager>().MainMenuController;
			RunUntil(() => account.IsLoggedIn && mainMenu.IsShown, 30);
			Assert.True(account.IsLoggedIn && GameServer.Server.World.Accounts.ContainsKey(account.PlayerId), "not logged in on the test's server");
			// The menu takes no taps for a moment after it shows.
			RunFrames(40);
			return container;
		}

		/// <summary>
		/// Runs a booted game's start offline until the main menu takes taps: with no game server
		/// answering, the start ends in the lost-connection dialog, whose Report leads to the menu
		/// under the report window; that is cancelled unsent.
		/// </summary>
		public static IMainMenuController ReachMainMenu(DiContainer container)
		{
			const string modal = "UIRoot/ModalWindowsPanel/";
			GameObject dialog = null;
			Assert.True(RunUntil(() => (dialog = GameObject.Find(modal + "ThreeButtonsDialogWindow(Clone)")) != null && dialog.activeInHierarchy, 60), "no lost-connection dialog");
			Click(dialog.transform.Find("NegativeButton").gameObject);
			RunFrames(2);
			Click(modal + "ReportProblem(Clone)/NegativeButton");
			var mainMenu = container.Resolve<IViewControllerManager>().MainMenuController;
			Assert.True(RunUntil(() => mainMenu.IsShown, 10), "no main menu");
			// The menu takes no taps for a moment after it shows.
			RunFrames(40);
			return mainMenu;
		}

		/// <summary>
		/// Boots offline and enters a new single-player survival world as a player does: main menu,
		/// the survival mode, Create, the name, Create. Returns once the HUD has activated the player.
		/// </summary>
		public static DiContainer EnterSurvivalWorld(string name = "World")
		{
			var container = Boot();
			ReachMainMenu(container);
			ChooseMode(container, Planet.Enums.GlobalGameType.SingleplayerSurvival);
			Click("UIRoot/MainMenu/Singleplayer/CreateButton");
			GameObject.Find("UIRoot/MainMenu/CreateNewGame(Clone)/TextInput").GetComponent<UIInput>().Insert(name);
			Click("UIRoot/MainMenu/CreateNewGame(Clone)/PositiveButton");
			var state = container.Resolve<Planet.Service.Tools.IToolsService>().ApplicationStateManager;
			Assert.True(RunUntil(() => state.IsOnMap(), 30), "not on the map");
			var player = container.Resolve<Planet.Model.Singleplayer.Entity.Player.ISingleplayerPlayerHolder>().Player;
			Assert.True(RunUntil(() => player.IsActive, 40), "the player was not activated");
			return container;
		}

		/// <summary>Taps the mode of the given type in the main menu's list of modes.</summary>
		public static void ChooseMode(DiContainer container, Planet.Enums.GlobalGameType type)
		{
			var modes = container.Resolve<IConfigurationService>().Configuration.Modes;
			Click("UIRoot/MainMenu/MainMenu(Clone)/Select/List/Items/" + modes.FindIndex(m => m.Type == type));
		}

		/// <summary>Taps a shown object, by its path in the scene or itself, as NGUI does.</summary>
		public static void Click(string path)
		{
			var target = GameObject.Find(path);
			Assert.True(target != null, path + " is not shown");
			Click(target);
		}

		public static void Click(GameObject target)
		{
			UICamera.Notify(target, "OnClick", null);
		}

		/// <summary>The shown child of the object at the path whose name starts so (a window, however instantiated), or null.</summary>
		public static GameObject Shown(string parentPath, string prefix)
		{
			foreach (Transform child in GameObject.Find(parentPath).transform)
			{
				if (child.name.StartsWith(prefix) && child.gameObject.activeInHierarchy)
				{
					return child.gameObject;
				}
			}
			return null;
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

		/// <summary>The exceptions logged from now on (the engine logs them, the game's thread tasks log them as errors).</summary>
		public static System.Collections.Concurrent.ConcurrentQueue<string> LoggedExceptions()
		{
			var exceptions = new System.Collections.Concurrent.ConcurrentQueue<string>();
			Application.logMessageReceivedThreaded += (condition, stackTrace, type) =>
			{
				var message = condition.Split('\n')[0];
				if (type == LogType.Exception || type == LogType.Error && message.Contains("xception"))
				{
					exceptions.Enqueue(message);
				}
			};
			return exceptions;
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
