using System;
using System.Collections.Concurrent;
using System.Linq;
using Planet.Controller;
using Planet.Controller.Entity;
using Planet.Controller.ProgressBar;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Options;
using Planet.Service;
using Planet.Service.Configuration;
using Planet.Service.Options;
using Planet.Service.Tools;
using Planet.Service.Tutorial;
using Planet.Tools.Map;
using UnityEngine;
using Xunit;

namespace Planet.Tests.Tutorial
{
	/// <summary>The tutorial, started from the main menu on a first start.</summary>
	public class TutorialTests : IDisposable
	{
		private const string Greetings = "UIRoot/ModalWindowsPanel/MessageWindow(Clone)";
		private const string Joystick = "UIRoot/Game/Joystick(Clone)/Buttons/";
		private const string JumpButton = "UIRoot/Game/Controls(Clone)/BottomRightButtons/3.JumpButton";
		private const string MenuButton = "UIRoot/Game/HUD/TopButtons(Clone)/MenuButton";
		private const int Log = 17;
		private const int Planks = 5;
		private const int Sticks = 280;
		private const int Workbench = 58;
		private const int WoodenPickaxe = 270;
		private const int Stairs = 7;
		private const int Portal = 90;
		private static readonly Vector2 Centre = new Vector2(Screen.width / 2f, Screen.height / 2f);

		/// <summary>
		/// The survival mode on a first start opens the tutorial (its world under the player, the
		/// greetings), and a player plays its ten goals through to the end with the game's own input:
		/// walks with the joystick, looks round by dragging a finger, jumps, digs four of the logs the
		/// tutorial puts and picks them up, crafts planks, sticks and a workbench as the craft window
		/// does, puts the workbench, crafts a wooden pickaxe and climbs the stairs to the portal. The
		/// tutorial is then switched off and the game goes on to the server's survival world, loaded.
		/// </summary>
		[Fact]
		public void TheTutorialIsPlayedFromItsFirstStartToItsEnd()
		{
			var container = StartTheTutorial();
			var state = container.Resolve<IToolsService>().ApplicationStateManager;
			Assert.True(GameHarness.RunUntil(() => state.IsOnMap(), 30), "not on the map");
			GameObject greetings = null;
			Assert.True(GameHarness.RunUntil(() => (greetings = GameObject.Find(Greetings)) != null && greetings.activeInHierarchy, 20), "no tutorial greetings");
			var map = container.Resolve<IMap>();
			var player = _player = container.Resolve<IPlayerController>();
			Assert.NotEqual(0, map.GetBlockData(player.Position3I + Vector3i.Down).Id);
			var tutorial = container.Resolve<ITutorialService>();
			var input = _input = container.Resolve<IFingerInputService>();
			var goal = 0;
			// A goal is played once the game takes input again (it is off between goals).
			void Completes(TutorialGoalType type, Action play)
			{
				Assert.Equal(type, tutorial.CurrentGoal.Type);
				Assert.True(GameHarness.RunUntil(() => input.Enabled, 5), "no input at goal " + type);
				play();
				Assert.True(GameHarness.RunUntil(() => tutorial.CurrentTutorialGoalIndex > goal, 15), type + " was not completed");
				goal++;
			}

			GameHarness.Click(greetings.transform.Find("NegativeButton").gameObject);
			Assert.True(GameHarness.RunUntil(() => player.Enabled, 15), "the player was not let go");

			// Back a few steps with the joystick, then turned round to the south: the tutorial puts the
			// logs ahead of the player, and the stairs later ahead of it turned north again.
			Completes(TutorialGoalType.Movement, () => Hold(Joystick + "3.BackwardButton", () => tutorial.CurrentTutorialGoalIndex > 0));
			Completes(TutorialGoalType.Look, () => Aim(player.ScreenPointToRay(Centre).origin + Vector3.back));
			Completes(TutorialGoalType.Jump, () =>
			{
				Press(JumpButton);
				Press(JumpButton);
			});

			int Count(int item) => player.InventoryController.Inventory.MainInventory.Where(s => s?.Item?.Id == item).Sum(s => s.StackSize);
			Completes(TutorialGoalType.Mine, () =>
			{
				var logs = Blocks(map, Log);
				Assert.Equal(6, logs.Length);
				for (var dug = 1; dug <= 4; dug++)
				{
					var log = logs.OrderBy(l => Flat(player.Position - Centred(l)).magnitude).First(l => map.GetBlockData(l).Id == Log);
					WalkTo(Centred(log), 2f);
					Aim(Centred(log));
					Input.SetPointerDown(true);
					Assert.True(GameHarness.RunUntil(() => map.GetBlockData(log).Id == 0, 15), "log " + dug + " was not dug");
					Input.SetPointerDown(false);
					// Picked up when the player comes to it.
					WalkTo(Centred(log), 0.9f, () => Count(Log) == dug);
					Assert.True(GameHarness.RunUntil(() => Count(Log) == dug, 5), "log " + dug + " was not picked up: " + Count(Log));
				}
			});

			var recipes = container.Resolve<ICraftRecipesService>();
			void Craft(int item, int times)
			{
				var recipe = recipes.GetRecipeByItemId(item);
				for (var i = 0; i < times; i++)
				{
					var before = Count(item);
					Assert.True(recipe.CanBeCrafted(player.InventoryController), item + " can't be crafted");
					recipes.Craft(recipe);
					Assert.True(GameHarness.RunUntil(() => Count(item) == before + recipe.CraftingResult.StackSize, 15), "no " + item + " crafted: " + Count(item));
				}
			}

			Completes(TutorialGoalType.Craft, () => Craft(Planks, 4));
			Assert.Equal(16, Count(Planks));
			Assert.Equal(0, Count(Log));
			Completes(TutorialGoalType.Craft, () => Craft(Sticks, 2));
			Completes(TutorialGoalType.Craft, () => Craft(Workbench, 1));
			Assert.Equal(1, Count(Workbench));
			Assert.Equal(8, Count(Planks));

			// Put on the ground ahead with a tap.
			Completes(TutorialGoalType.PutBlock, () =>
			{
				Aim(player.Position + LookDirection() * 2f + Vector3.down * 0.5f);
				Assert.True(GameHarness.RunUntil(() =>
				{
					Input.SetPointerDown(true);
					GameHarness.RunFrames(1);
					Input.SetPointerDown(false);
					return GameHarness.RunUntil(() => Count(Workbench) == 0, 1);
				}, 10), "the workbench was not put");
			});
			Assert.Equal(1, Blocks(map, Workbench).Length);

			// Turned north before the last craft: the tutorial builds its stairs ahead of the player.
			Completes(TutorialGoalType.Craft, () =>
			{
				Aim(player.ScreenPointToRay(Centre).origin + Vector3.forward);
				Craft(WoodenPickaxe, 1);
			});

			Assert.Equal(TutorialGoalType.Finish, tutorial.CurrentGoal.Type);
			var portal = Blocks(map, Portal);
			Assert.Equal(12, portal.Length);
			// The stairs' lowest row runs from the player towards the portal.
			var steps = Blocks(map, Stairs, 51).Select(Centred).OrderBy(s => Flat(s - player.Position).magnitude).ToArray();
			var axis = Flat(steps.Last() - steps.First()).normalized;
			var foot = steps.First() - axis * 1.5f;
			WalkTo(foot, 0.4f);
			// Up them with the joystick and the jump button held, kept on the one block wide stairs by
			// turning towards a point on their middle line a little ahead, and let go in the portal
			// (one block deep: the game looks at where the player is a few times a second).
			var options = container.Resolve<IOptionsService>().Options;
			var frame = 0;
			var exceptions = GameHarness.LoggedExceptions();
			Hold(JumpButton, () => Hold(Joystick + "2.ForwardButton", () =>
			{
				if (!options.TutorialEnabled || map.GetBlockData(Vector3i.Unity2MapPosition(player.Position) + Vector3i.Up).Id == Portal)
				{
					return true;
				}

				// Not while input is off: the portal goal, once met, turns it off a frame before the
				// tutorial switches itself off.
				if (frame++ % 10 == 0 && input.Enabled)
				{
					var ahead = foot + axis * (Vector3.Dot(player.Position - foot, axis) + 2f);
					Aim(new Vector3(ahead.x, player.ScreenPointToRay(Centre).origin.y, ahead.z), 1);
				}

				return false;
			}, 60));

			Assert.True(GameHarness.RunUntil(() => !options.TutorialEnabled, 10), "the portal was not entered: " + player.Position);
			InTheLoadedSurvivalWorld(container, exceptions);
		}

		/// <summary>
		/// Skipping the tutorial (the top notification's button, then Yes) switches it off and leaves
		/// it for the survival mode it stood in for: the server's survival world, loaded.
		/// </summary>
		[Fact]
		public void SkippingTheTutorialSwitchesItOffAndGoesOnToSurvival()
		{
			var container = StartTheTutorial();
			GameObject greetings = null;
			Assert.True(GameHarness.RunUntil(() => (greetings = GameObject.Find(Greetings)) != null && greetings.activeInHierarchy, 30), "no tutorial greetings");
			GameHarness.Click(greetings.transform.Find("NegativeButton").gameObject);
			GameObject skip = null;
			Assert.True(GameHarness.RunUntil(() => (skip = GameObject.Find("UIRoot/Shared/TopNotificationDialog(Clone)/Panel/Label/PositiveButton")) != null && skip.activeInHierarchy, 10), "no skip button");
			GameHarness.Click(skip);
			GameHarness.RunFrames(2);
			var exceptions = GameHarness.LoggedExceptions();
			// The player is hurt just before Yes and the frame outlasts the HUD's health refresh
			// (150 ms later), as on a loaded machine: the refresh is due as the tutorial is released.
			container.Resolve<IPlayerController>().Health = 19;
			System.Threading.Thread.Sleep(300);
			GameHarness.Click("UIRoot/ModalWindowsPanel/DialogWindow(Clone)/PositiveButton");

			Assert.False(container.Resolve<IOptionsService>().Options.TutorialEnabled);
			InTheLoadedSurvivalWorld(container, exceptions);
		}

		/// <summary>
		/// A first start with the game server stand-in running, the survival mode chosen. The start finds
		/// no server at the bundled port and the tutorial runs offline; the configuration names the
		/// stand-in's port before it ends, so its end joins the stand-in. (Started logged in, the
		/// tutorial's start would race the closing session, see the README.)
		/// </summary>
		private static Zenject.DiContainer StartTheTutorial()
		{
			GameServer.Server.Start(0);
			var container = GameHarness.Boot();
			GameHarness.ReachMainMenu(container);
			foreach (var server in container.Resolve<IConfigurationService>().Configuration.Servers)
			{
				server.Port = GameServer.Server.Port;
			}
			GameHarness.ChooseMode(container, GlobalGameType.Survival);
			return container;
		}

		/// <summary>
		/// On the server's survival map with the HUD up and the loading bar gone, the player standing on
		/// the server's grass (its ground is lower than the tutorial's), no exception logged on the way.
		/// The player is the new game's, resolved once it is on the map.
		/// </summary>
		private static void InTheLoadedSurvivalWorld(Zenject.DiContainer container, ConcurrentQueue<string> exceptions)
		{
			var state = container.Resolve<IToolsService>().ApplicationStateManager;
			var loading = container.Resolve<IProgressBarController>();
			Assert.True(GameHarness.RunUntil(() => state.IsOnMap() && GameObject.Find(MenuButton) != null && !loading.IsShown, 60), "the survival world was not loaded");
			var account = container.Resolve<IAccount>();
			Assert.Equal(protocol.pGameMode.SURVIVAL, GameServer.Server.World.Accounts[account.PlayerId].Player.Room.GameMode);
			var feet = container.Resolve<IPlayerController>().Position3I;
			Assert.Equal(GameServer.Room.GroundHeight, feet.Y);
			Assert.Equal(GameServer.Column.Grass, container.Resolve<IMap>().GetBlockData(feet + Vector3i.Down).Id);
			Assert.Empty(exceptions);
		}

		/// <summary>Degrees the view turns for each pixel a finger is dragged (at least).</summary>
		private const float LookPerPixel = 0.2f;

		private IPlayerController _player;
		private IFingerInputService _input;

		/// <summary>The finger is lifted whatever a test left it doing; the server stops.</summary>
		public void Dispose()
		{
			Input.SetPointerDown(false);
			Input.MovePointer(Vector2.zero);
			GameServer.Server.Stop();
		}

		/// <summary>Holds a button down until done() holds (or the seconds run out), then lets go.</summary>
		private static void Hold(string button, Func<bool> done, double seconds = 15)
		{
			Hold(button, () => { GameHarness.RunUntil(done, seconds); });
		}

		private static void Hold(string button, Action whileHeld)
		{
			var target = GameObject.Find(button);
			Assert.True(target != null, button + " is not shown");
			UICamera.Notify(target, "OnPress", true);
			whileHeld();
			UICamera.Notify(target, "OnPress", false);
			GameHarness.RunFrames(2);
		}

		private static void Press(string button)
		{
			Hold(button, () => GameHarness.RunFrames(2));
		}

		/// <summary>A finger put on the screen's middle, dragged by the given pixels and lifted.</summary>
		private void Drag(Vector2 pixels)
		{
			// Input is off for a moment between goals.
			Assert.True(GameHarness.RunUntil(() => _input.Enabled, 5), "no input");
			Input.MovePointer(Centre);
			Input.SetPointerDown(true);
			GameHarness.RunFrames(1);
			// The first move past the drag threshold begins the drag; the moves after it turn the view.
			Input.MovePointer(Centre + new Vector2(6, 0));
			GameHarness.RunFrames(1);
			for (var step = 1; step <= 10; step++)
			{
				Input.MovePointer(Centre + new Vector2(6, 0) + pixels * (step / 10f));
				GameHarness.RunFrames(1);
			}

			Input.SetPointerDown(false);
			GameHarness.RunFrames(1);
			Input.MovePointer(Centre);
		}

		/// <summary>Drags the view round until the screen's middle looks at the point.</summary>
		private void Aim(Vector3 point, int drags = 10)
		{
			for (var i = 0; i < drags; i++)
			{
				var ray = _player.ScreenPointToRay(Centre);
				var want = (point - ray.origin).normalized;
				var yaw = Mathf.DeltaAngle(Yaw(ray.direction), Yaw(want));
				var pitch = Pitch(want) - Pitch(ray.direction);
				if (Mathf.Abs(yaw) < 0.5f && Mathf.Abs(pitch) < 0.5f)
				{
					return;
				}

				Drag(new Vector2(yaw, pitch) / LookPerPixel);
			}

			Assert.True(drags == 1, "the view did not turn to " + point);
		}

		/// <summary>Walks forward with the joystick, turned towards the point, until within the distance of it (or done()).</summary>
		private void WalkTo(Vector3 point, float distance, Func<bool> done = null)
		{
			bool There() => Flat(point - _player.Position).magnitude <= distance || done != null && done();
			for (var i = 0; i < 40 && !There(); i++)
			{
				var eyes = _player.ScreenPointToRay(Centre).origin;
				Aim(new Vector3(point.x, eyes.y, point.z));
				Hold(Joystick + "2.ForwardButton", () => There() || Mathf.Abs(Mathf.DeltaAngle(Yaw(LookDirection()), Yaw(point - _player.Position))) > 45f, 2);
			}

			Assert.True(There(), "the player did not walk to " + point + ": " + _player.Position);
		}

		/// <summary>Every block of the id in the tutorial's playable middle (the chunks -1 to 1), at one height or all.</summary>
		private static Vector3i[] Blocks(IMap map, int id, int height = -1)
		{
			return (from x in Enumerable.Range(-16, 48)
				from z in Enumerable.Range(-16, 48)
				from y in height < 0 ? Enumerable.Range(51, 40) : new[] { height }
				where map.GetBlockData(new Vector3i(x, y, z)).Id == id
				select new Vector3i(x, y, z)).ToArray();
		}

		private static Vector3 Centred(Vector3i block) => (Vector3) block + new Vector3(0.5f, 0.5f, 0.5f);

		private static Vector3 Flat(Vector3 v) => new Vector3(v.x, 0, v.z);

		private Vector3 LookDirection() => Flat(_player.ScreenPointToRay(Centre).direction).normalized;

		private static float Yaw(Vector3 direction) => Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg;

		private static float Pitch(Vector3 direction) => (float) Math.Asin(direction.normalized.y) * Mathf.Rad2Deg;
	}
}
