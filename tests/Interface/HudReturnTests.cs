using System.Linq;
using Planet.Controller.Game.HUD;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Tools;
using Planet.Tests.SinglePlayer;
using Planet.Tests.World;
using Planet.Tools.Map;
using UnityEngine;
using Xunit;

namespace Planet.Tests.Interface
{
	/// <summary>
	/// The HUD of a single-player survival world comes back: after the game menu's "Back to game",
	/// and on a second visit to a world in the same run.
	/// </summary>
	public class HudReturnTests
	{
		/// <summary>
		/// "Back to game" in the game menu of a new world shows the HUD again (the inventory shown
		/// once at the toolbox's start is off the view stack), and the joystick walks the player.
		/// </summary>
		[Fact]
		public void BackToGameFromTheGameMenuShowsTheHudAndThePlayerWalks()
		{
			using var world = new SurvivalWorld();
			var hud = world.Resolve<ISurvivalHUDController>();
			var player = world.Player;
			GameHarness.Click("UIRoot/Game/HUD/TopButtons(Clone)/MenuButton");
			Assert.False(hud.IsShown);
			GameHarness.Click("UIRoot/Game/Windows/GameMenu(Clone)/Content/10.BackToGameButton");
			Assert.True(GameHarness.RunUntil(() => hud.IsShown, 15), "the HUD did not come back");

			// Landed (the height holds for a few frames), then the way ahead cleared of whatever grew
			// there, as in PlayTests.
			var height = float.NaN;
			bool Landed()
			{
				var last = height;
				GameHarness.RunFrames(5);
				height = player.Position.y;
				return last == height;
			}

			Assert.True(GameHarness.RunUntil(Landed, 10), "the player did not land");
			var way = WorldTests.Cell(player.Position);
			for (var step = 1; step <= 3; step++)
			{
				for (var up = 0; up <= 1; up++)
				{
					world.Put(way + new Vector3i(0, up, step), 0);
				}
			}

			var start = player.Position;
			var forward = GameObject.Find("UIRoot/Game/Joystick(Clone)/Buttons/2.ForwardButton");
			UICamera.Notify(forward, "OnPress", true);
			var walked = GameHarness.RunUntil(() => player.Position.z - start.z > 1f, 10);
			UICamera.Notify(forward, "OnPress", false);
			Assert.True(walked, "the joystick did not walk the player forward");
		}

		/// <summary>The HUD of the second visit gets ready, so the player is activated again.</summary>
		[Fact]
		public void AWorldOpenedAgainInTheSameRunActivatesThePlayer()
		{
			var container = GameHarness.EnterSurvivalWorld();
			WorldTests.QuitToWorldList(container);

			GameHarness.Click(WorldTests.ListItems(container).Single().gameObject);
			var state = container.Resolve<IToolsService>().ApplicationStateManager;
			Assert.True(GameHarness.RunUntil(() => state.IsOnMap(), 30), "the world did not open again");
			var player = container.Resolve<ISingleplayerPlayerHolder>().Player;
			Assert.True(GameHarness.RunUntil(() => player.IsActive, 40), "the player was not activated");
		}
	}
}
