using Planet.Controller.Entity;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Service.Options;
using Planet.Service.Tools;
using Planet.Service.Tutorial;
using Planet.Tools.Map;
using UnityEngine;
using Xunit;

namespace Planet.Tests.Tutorial
{
	/// <summary>Job 16: the tutorial, started from the main menu on a first start.</summary>
	public class TutorialTests
	{
		private const string Greetings = "UIRoot/ModalWindowsPanel/MessageWindow(Clone)";
		private const string ForwardButton = "UIRoot/Game/Joystick(Clone)/Buttons/2.ForwardButton";

		/// <summary>
		/// The survival mode on a first start opens the tutorial: its world loads (ground under the
		/// player in the playable middle, spawn chunks around it), the greetings show, and once they
		/// are closed, walking with the joystick completes the first goal and the next one (look)
		/// takes its place; walking on, the spawn chunks hold the player in the middle.
		/// </summary>
		[Fact]
		public void SurvivalOnAFirstStartOpensTheTutorialAndWalkingCompletesItsFirstGoal()
		{
			var container = GameHarness.Boot();
			GameHarness.ReachMainMenu(container);
			GameHarness.ChooseMode(container, GlobalGameType.Survival);
			var state = container.Resolve<IToolsService>().ApplicationStateManager;
			Assert.True(GameHarness.RunUntil(() => state.IsOnMap(), 30), "not on the map");

			GameObject greetings = null;
			Assert.True(GameHarness.RunUntil(() => (greetings = GameObject.Find(Greetings)) != null && greetings.activeInHierarchy, 20), "no tutorial greetings");
			var map = container.Resolve<IMap>();
			var player = container.Resolve<IPlayerController>();
			Assert.NotEqual(0, map.GetBlockData(player.Position3I + Vector3i.Down).Id);
			Assert.False(map.GetChunk(new Vector2i(1, -1)).IsSpawnChunk);
			Assert.True(map.GetChunk(new Vector2i(2, 0)).IsSpawnChunk);

			var tutorial = container.Resolve<ITutorialService>();
			Assert.Equal(TutorialGoalType.Movement, tutorial.CurrentGoal.Type);
			GameHarness.Click(greetings.transform.Find("NegativeButton").gameObject);
			Assert.True(GameHarness.RunUntil(() => player.Enabled, 15), "the player was not let go");

			var start = player.Position;
			var forward = GameObject.Find(ForwardButton);
			UICamera.Notify(forward, "OnPress", true);
			GameHarness.RunUntil(() => tutorial.CurrentGoal.Type != TutorialGoalType.Movement, 10);
			UICamera.Notify(forward, "OnPress", false);

			Assert.True((player.Position - start).magnitude > 1f, "the joystick did not walk the player");
			Assert.Equal(1, tutorial.CurrentTutorialGoalIndex);
			Assert.Equal(TutorialGoalType.Look, tutorial.CurrentGoal.Type);

			// Walking on, the player comes to the spawn chunks around the middle (z 32 on) and is
			// held at their edge.
			UICamera.Notify(forward, "OnPress", true);
			Assert.True(GameHarness.RunUntil(() => player.Position.z > 31f, 15), "the player did not walk to the edge");
			GameHarness.RunUntil(() => player.Position.z > 34f, 1.5);
			UICamera.Notify(forward, "OnPress", false);
			Assert.True(player.Position.z < 33f, "the player walked into the spawn chunks: " + player.Position);
		}

		/// <summary>
		/// Skipping the tutorial (the top notification's button, then Yes) switches it off and leaves
		/// it for the survival mode it stood in for: offline, the game goes to connect to its server
		/// and shows the lost-connection dialog.
		/// </summary>
		[Fact]
		public void SkippingTheTutorialSwitchesItOffAndGoesOnToSurvival()
		{
			var container = GameHarness.Boot();
			GameHarness.ReachMainMenu(container);
			GameHarness.ChooseMode(container, GlobalGameType.Survival);
			GameObject greetings = null;
			Assert.True(GameHarness.RunUntil(() => (greetings = GameObject.Find(Greetings)) != null && greetings.activeInHierarchy, 30), "no tutorial greetings");
			GameHarness.Click(greetings.transform.Find("NegativeButton").gameObject);
			GameObject skip = null;
			Assert.True(GameHarness.RunUntil(() => (skip = GameObject.Find("UIRoot/Shared/TopNotificationDialog(Clone)/Panel/Label/PositiveButton")) != null && skip.activeInHierarchy, 10), "no skip button");
			GameHarness.Click(skip);
			GameHarness.RunFrames(2);
			GameHarness.Click("UIRoot/ModalWindowsPanel/DialogWindow(Clone)/PositiveButton");

			var state = container.Resolve<IToolsService>().ApplicationStateManager;
			GameObject dialog = null;
			Assert.True(GameHarness.RunUntil(() => (dialog = GameObject.Find("UIRoot/ModalWindowsPanel/ThreeButtonsDialogWindow(Clone)")) != null && dialog.activeInHierarchy, 30),
				"the game did not go on to the survival server");
			Assert.False(container.Resolve<IOptionsService>().Options.TutorialEnabled);
			Assert.False(state.IsOnMap());
		}
	}
}
