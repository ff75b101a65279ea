using System.Linq;
using Planet.Controller.Game;
using Planet.Model.Map;
using Planet.Service.UserInput;
using Planet.Tests.World;
using Planet.Tools.Map;
using UnityEngine;
using Xunit;

namespace Planet.Tests.SinglePlayer
{
	/// <summary>Playing a single-player survival world.</summary>
	public class PlayTests
	{
		private const string ForwardButton = "UIRoot/Game/Joystick(Clone)/Buttons/2.ForwardButton";

		/// <summary>
		/// The joystick walks the player forward and gravity sets it down on the ground; a dirt
		/// block dug by hand drops and the drop is picked up into the hotbar's selected slot, in the
		/// player's hand. Two hotbar buttons tapped in turn each put their own item in the hand, and a
		/// tap at the screen's middle puts the block in the hand where the dirt was.
		/// </summary>
		[Fact]
		public void PlayerWalksLandsDigsAndPicksUpTheDrop()
		{
			using var world = new SurvivalWorld();
			var container = world.Container;
			var map = container.Resolve<IMap>();
			var player = world.Player;
			var down = new Vector3i(0, -1, 0);
			var ahead = new Vector3i(0, 0, 1);
			// On the ground: the height holds for a few frames (plants and water don't hold the player).
			var height = float.NaN;
			bool Landed()
			{
				var last = height;
				GameHarness.RunFrames(5);
				height = player.Position.y;
				return last == height && map.GetBlockData(WorldTests.Cell(player.Position) + down).Id != 0;
			}

			Assert.True(GameHarness.RunUntil(Landed, 15), "the player did not land");

			// The way ahead cleared of whatever grew there.
			void ClearAhead()
			{
				var way = WorldTests.Cell(player.Position);
				for (var step = 1; step <= 3; step++)
				{
					for (var up = 0; up <= 1; up++)
					{
						var cell = way + new Vector3i(0, up, step);
						if (map.GetBlockData(cell).Id != 0)
						{
							// Covered by a stone first, which drops nothing, so no seed comes into the hand.
							world.Put(cell, 1);
							world.Put(cell, 0);
						}
					}
				}
			}

			ClearAhead();
			// A level floor of three cells ahead and a wall after it, so the walk ends on the ground whatever the world has there.
			var from = WorldTests.Cell(player.Position);
			for (var step = 1; step <= 3; step++)
				world.Put(from + new Vector3i(0, -1, step), 1);
			world.Put(from + new Vector3i(0, 0, 4), 1);
			world.Put(from + new Vector3i(0, 1, 4), 1);

			var start = player.Position;
			Hold(ForwardButton, 30);
			Assert.True(player.Position.z - start.z > 1f, "the joystick did not walk the player forward");
			Assert.True(GameHarness.RunUntil(Landed, 15), "the player did not land after walking");
			// Nothing (a plant) between the eyes and the dirt put ahead.
			ClearAhead();

			// Dirt ahead at the head's height, stone under it.
			// The cell the front of the player's box is in: the walk may have stopped short of the wall, its box over a cell's edge.
			var feet = WorldTests.Cell(new Vector3(player.Position.x, player.Position.y, player.BoundingBox.max.z - 0.01f));
			var head = feet + new Vector3i(0, 1, 0);
			world.Put(feet + ahead, 1);
			world.Put(head + ahead, 3);
			world.Put(head + ahead + ahead, 1);

			var inventory = player.SingleplayerInventory;
			// Whatever came to hand on the way (a sapling of a cleared tree's leaves) is gone, so the first free slot is the selected one.
			var physics = world.Resolve<Planet.Service.Singleplayer.Physics.IEntityPhysicsService>();
			world.Items().ForEach(i => physics.RemoveEntity(i.Id));
			GameHarness.RunFrames(5);
			inventory.Clear();
			int Dirt() => inventory.MainInventory.Where(s => s?.Item?.Id == 3).Sum(s => s.StackSize);
			var dirt = Dirt();
			var blocks = container.Resolve<IBlockInteractionController>();
			var crosshair = new Vector2(Screen.width / 2f, Screen.height / 2f);
			blocks.DigStart(crosshair);
			var dig = new DigEventArgs(Time.time, 0);
			var result = ProcessBlockResult.Failed;
			GameHarness.RunUntil(() => result != ProcessBlockResult.Failed || (result = blocks.TryRemoveBlock(crosshair, dig)) != ProcessBlockResult.Failed, 5);
			Assert.Equal(ProcessBlockResult.Success, result);
			Assert.Equal(0, map.GetBlockData(head + ahead).Id);

			Assert.True(GameHarness.RunUntil(() => Dirt() > dirt, 15), "the dirt was not picked up");
			// The pick-up goes to the first free slot: the hotbar's selected one in a new world.
			Assert.True(inventory.CurrentItem?.Item?.Id == 3, "the dirt is not in the selected slot");
			var hand = container.Resolve<Planet.Controller.Entity.IPlayerController>();
			Assert.True(GameHarness.RunUntil(() => hand.CurrentItem?.Item?.Id == 3, 15), "the player's hand doesn't show the dirt");

			const int sand = 12, cobblestone = 4;
			WindowsTests.Give(world, sand, 12);
			WindowsTests.Give(world, cobblestone, 2);
			var shown = hand.InventoryController.Inventory;
			int Button(int item) => System.Array.IndexOf(shown.HotBar, System.Array.FindIndex(shown.MainInventory, s => s?.Item?.Id == item));
			Assert.True(GameHarness.RunUntil(() => Button(sand) >= 0 && Button(cobblestone) >= 0, 15), "the hotbar doesn't show the sand and the cobblestone");
			foreach (var item in new[] { sand, cobblestone })
			{
				GameHarness.Click(GameObject.Find($"UIRoot/Game/Toolbox/Hotbar(Clone)/InnerBackground/{Button(item):0000}/BackgroundSprite"));
				Assert.True(GameHarness.RunUntil(() => hand.CurrentItem?.Item?.Id == item, 5), "the button didn't put " + item + " in the hand");
			}

			// The tap's two frames have a fixed step, so the press lasts one short step of the game's clock however long a frame takes.
			EngineLoop.FixedStep = 0.02f;
			Input.MovePointer(crosshair);
			Input.SetPointerDown(true);
			GameHarness.RunFrames(1);
			Input.SetPointerDown(false);
			GameHarness.RunFrames(1);
			EngineLoop.FixedStep = 0f;
			Assert.True(GameHarness.RunUntil(() => map.GetBlockData(head + ahead).Id == cobblestone, 5), "the tap put no cobblestone");
			Assert.True(GameHarness.RunUntil(() => hand.CurrentItem?.StackSize == 1, 5), "the cobblestone shown did not go down by one");
			Assert.Equal(12, shown.MainInventory.Where(s => s?.Item?.Id == sand).Sum(s => s.StackSize));
		}

		/// <summary>Presses a joystick button for some frames, then lets go.</summary>
		private static void Hold(string button, int frames)
		{
			var target = GameObject.Find(button);
			UICamera.Notify(target, "OnPress", true);
			GameHarness.RunFrames(frames);
			UICamera.Notify(target, "OnPress", false);
			GameHarness.RunFrames(5);
		}
	}
}
