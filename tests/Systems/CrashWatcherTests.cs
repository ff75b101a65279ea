using Planet.Controller.Shared.Options;
using Planet.Model.Options;
using Planet.Service.CrashWatcher;
using UnityEngine;
using Xunit;
using Zenject;

namespace Planet.Tests.Systems
{
	/// <summary>
	/// The crash watcher across starts in the same data folder: a scene ended without the quit or
	/// focus-loss message (EngineLoop.Reset) is a process that died; the next start of the game is
	/// the host's Boot on that folder.
	/// </summary>
	public class CrashWatcherTests
	{
		[Fact]
		public void CrashIsReportedAtTheNextStartAndOffersTheViewDistance()
		{
			var radius = GameHarness.Boot().Resolve<IOptions>().ChunkletLookRadius;

			var container = Restart();

			// No server answers: the lost-connection dialog's Report leads to the main menu, where
			// the crash dialog waits behind the problem report.
			Click("ThreeButtonsDialogWindow(Clone)", "NegativeButton", 60);
			Click("ReportProblem(Clone)", "NegativeButton", 10);
			Assert.True(GameHarness.RunUntil(() => Window("ThreeButtonsDialogWindow(Clone)") != null, 10));
			var crashWatcher = container.Resolve<ICrashWatcherService>();
			Assert.Equal(radius, crashWatcher.StartLookRadius);
			Assert.Equal(radius - 1, crashWatcher.FinalLookRadius);
			Assert.False(crashWatcher.CrashedLastTime);

			Click("ThreeButtonsDialogWindow(Clone)", "PositiveButton", 0);
			GameHarness.RunFrames(5);

			Assert.True(container.Resolve<IOptionsController>().IsShown);
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void QuitOrBackgroundIsNotACrash(bool quit)
		{
			var container = GameHarness.Boot();
			var radius = container.Resolve<IOptions>().ChunkletLookRadius;
			GameHarness.RunFrames(2);

			if (quit)
			{
				Application.Quit();
			}
			else
			{
				EngineLoop.SetPaused(true);
			}

			GameHarness.RunFrames(1);

			container = Restart();

			Assert.False(container.Resolve<ICrashWatcherService>().CrashedLastTime);
			Assert.Equal(radius, container.Resolve<IOptions>().ChunkletLookRadius);
		}

		/// <summary>
		/// Ends the scene as a killed process does and starts the game again on the same data.
		/// </summary>
		private static DiContainer Restart()
		{
			EngineLoop.Reset();
			return Host.Program.Boot().Container;
		}

		private static GameObject Window(string name)
		{
			var window = GameObject.Find("UIRoot/ModalWindowsPanel/" + name);
			return window != null && window.activeInHierarchy ? window : null;
		}

		private static void Click(string window, string button, double seconds)
		{
			Assert.True(GameHarness.RunUntil(() => Window(window) != null, seconds));
			UICamera.Notify(Window(window).transform.Find(button).gameObject, "OnClick", null);
		}
	}
}
