using System.IO;
using UnityEngine;
using Xunit;

namespace Planet.Tests.Store
{
	public class MediaTests
	{
		private const string QuitButton = "UIRoot/Game/Windows/GameMenu(Clone)/Content/9.QuitButton";

		/// <summary>
		/// A new single-player world's first save (here on quitting it to the list of worlds) takes
		/// a screenshot through the game's ScreenshotMaker (read from the frame at its end) and keeps
		/// it beside the save as a picture of the screen's size.
		/// </summary>
		[Fact]
		public void NewWorldSaveKeepsAScreenshot()
		{
			GameHarness.EnterSurvivalWorld("Shot");
			// Quitting to the list of worlds saves the world.
			GameHarness.Click("UIRoot/Game/HUD/TopButtons(Clone)/MenuButton");
			GameHarness.RunUntil(() => GameObject.Find(QuitButton) != null, 5);
			GameHarness.Click(QuitButton);
			string path = null;
			GameHarness.RunUntil(() => (path = FindScreenshot()) != null, 60);

			Assert.NotNull(path);
			Assert.Equal("Shot", Path.GetFileName(Path.GetDirectoryName(path)));
			var picture = new Texture2D(2, 2);
			Assert.True(picture.LoadImage(File.ReadAllBytes(path)));
			Assert.Equal(Screen.width, picture.width);
			Assert.Equal(Screen.height, picture.height);
		}

		private static string FindScreenshot()
		{
			var found = Directory.GetFiles(Application.persistentDataPath, "screen.png", SearchOption.AllDirectories);
			return found.Length > 0 ? found[0] : null;
		}
	}
}
