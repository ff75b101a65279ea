using Planet.Controller.Entity;
using Planet.Controller.Game.HUD;
using Planet.Controller.MainMenu.SinglePlayer;
using Planet.Enums.View;
using Planet.Model.Options;
using Planet.Service.Tools;
using UnityEngine;
using Xunit;

namespace Planet.Tests.Interface
{
	/// <summary>
	/// The HUD of a single-player survival world, its game menu
	/// and its camera button.
	/// </summary>
	public class GameInterfaceTests
	{
		private const string TopButtonsPath = "UIRoot/Game/HUD/TopButtons(Clone)/";
		private const string GameMenuPath = "UIRoot/Game/Windows/GameMenu(Clone)/";

		[Fact]
		public void GameMenuOfASurvivalWorldQuitsToTheWorldsList()
		{
			var container = GameHarness.EnterSurvivalWorld();
			var hud = container.Resolve<ISurvivalHUDController>();
			Assert.True(hud.IsShown);
			Assert.NotNull(GameObject.Find("UIRoot/Game/HUD/LivesStats(Clone)"));
			Assert.NotNull(GameObject.Find("UIRoot/Game/HUD/HungerStats(Clone)"));

			GameHarness.Click(TopButtonsPath + "MenuButton");
			Assert.False(hud.IsShown);
			// A single-player survival world's menu has a respawn button but no players-list
			// button.
			Assert.NotNull(GameObject.Find(GameMenuPath + "Content/7.RespawnButton"));
			Assert.Null(GameObject.Find(GameMenuPath + "Content/5.PlayersListButton"));
			GameHarness.Click(GameMenuPath + "Content/9.QuitButton");
			// Back at the menu's list of worlds the player came from.
			var worlds = container.Resolve<ISingleplayerController>();
			var state = container.Resolve<IToolsService>().ApplicationStateManager;
			// Leaving the world takes frames, so the test waits for the worlds list instead of
			// checking at once.
			Assert.True(GameHarness.RunUntil(() => worlds.IsShown, 30));
			Assert.False(state.IsOnMap());
		}

		/// <summary>
		/// The camera button steps through the three third-person distances, then back to first
		/// person.
		/// </summary>
		[Fact]
		public void CameraButtonStepsThroughThirdPersonDistancesBackToFirstPerson()
		{
			var container = GameHarness.EnterSurvivalWorld();
			var options = container.Resolve<IOptions>();
			var player = container.Resolve<IPlayerController>();
			// Each world is entered in first person, so the first click goes to third person.
			Assert.Equal(PlayerViewMode.FirstPersonMode, player.PlayerCameraMode);

			// Four clicks give third person at distances 1, 2 and 3, and then first person with
			// the distance back at 1.
			var seen = new (PlayerViewMode, int)[4];
			for (var i = 0; i < seen.Length; i++)
			{
				GameHarness.Click(TopButtonsPath + "CameraButton");
				// The saved option must follow the mode after every click, not only at the end.
				Assert.Equal(options.EnableThirdPersonCamera, player.PlayerCameraMode == PlayerViewMode.ThirdPersonMode);
				seen[i] = (player.PlayerCameraMode, options.ThirdPersonCameraDistance);
			}

			Assert.Equal(new[]
			{
				(PlayerViewMode.ThirdPersonMode, 1), (PlayerViewMode.ThirdPersonMode, 2),
				(PlayerViewMode.ThirdPersonMode, 3), (PlayerViewMode.FirstPersonMode, 1)
			}, seen);
		}
	}
}
