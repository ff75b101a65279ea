using Planet.Controller;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Service.Tools;
using Planet.Model.Singleplayer.StatusEffects;
using Planet.Tools.Map;
using protocol;
using UnityEngine;
using Xunit;

namespace Planet.Tests.World
{
	/// <summary>Survival rules in a survival world entered from the main menu.</summary>
	public class SurvivalTests : IClassFixture<SurvivalWorld>
	{
		private const string DieWindow = "UIRoot/ModalWindowsPanel/DieWindow";
		private readonly SurvivalWorld _world;

		public SurvivalTests(SurvivalWorld world)
		{
			_world = world;
		}

		/// <summary>
		/// Damage lowers health; a lethal hit shows the die window, whose Respawn brings the player back at the spawn, whole.
		/// </summary>
		[Fact]
		public void DamageLowersHealthAndDeathRespawnsThePlayerWhole()
		{
			var player = _world.Player;
			var health = player.Health;
			player.DamageEntity(4, pDamageType.FALL);
			Assert.Equal(health - 4, player.Health);

			player.DamageEntity(40, pDamageType.FALL);
			Assert.False(player.IsAlive);
			GameObject window = null;
			Assert.True(GameHarness.RunUntil(() => (window = GameObject.Find(DieWindow)) != null && window.activeInHierarchy, 10), "no die window " + Names(GameObject.Find("UIRoot/ModalWindowsPanel").transform));
			GameHarness.Click(window.transform.Find("NegativeButton").gameObject);

			Assert.True(GameHarness.RunUntil(() => player.IsAlive, 10), "not respawned");
			Assert.Equal(20f, player.Health);
			Assert.InRange(Mathf.Abs(player.CurrentSpawnPosition.x - player.Position.x), 0f, 2f);
			Assert.InRange(Mathf.Abs(player.CurrentSpawnPosition.z - player.Position.z), 0f, 2f);
		}

		private static string Names(Transform t)
		{
			var s = "";
			for (var i = 0; i < t.childCount; i++) s += t.GetChild(i).name + (t.GetChild(i).gameObject.activeSelf ? "" : "(off)") + "; ";
			return s;
		}

		/// <summary>
		/// Eating bread raises the food points it gives and uses up one bread; a spider eye poisons,
		/// and poison takes health; milk clears the effect and leaves the bucket.
		/// </summary>
		[Fact]
		public void FoodFeedsPoisonHurtsAndMilkCures()
		{
			var player = _world.Player;
			player.Hunger.Hunger(10);
			Assert.Equal(10, player.Hunger.HungerLevel);
			_world.Hold(297, 2);
			_world.Actions.ConsumeHandItemAction();
			GameHarness.RunFrames(2);
			Assert.Equal(15, player.Hunger.HungerLevel);
			Assert.Equal(1, player.SingleplayerInventory.CurrentItem.StackSize);

			_world.Hold(375);
			_world.Actions.ConsumeHandItemAction();
			var poison = player.StatusEffectsFactory.GetProcessor<PoisonEffect>(pStatusEffectType.POISON.ToString());
			Assert.True(poison.IsActive);
			var health = player.Health;
			Assert.True(GameHarness.RunUntil(() => player.Health < health, 15), "poison did no harm");

			_world.Hold(335);
			_world.Actions.ConsumeHandItemAction();
			GameHarness.RunFrames(2);
			Assert.False(poison.IsActive);
			Assert.Equal(325, player.SingleplayerInventory.CurrentItem.Item.Id);
		}

		/// <summary>
		/// Hunger larger than the food left empties the food bar to zero, not below it.
		/// </summary>
		[Fact]
		public void HungerBeyondTheFoodLeftEmptiesTheFoodBar()
		{
			var hunger = _world.Player.Hunger;
			try
			{
				hunger.Hunger(hunger.HungerLevel + 5);
				Assert.Equal(0, hunger.HungerLevel);
			}
			finally
			{
				hunger.Reset();
			}
		}

		/// <summary>
		/// With water at the head the player's oxygen runs down; once it is gone the player drowns
		/// (loses health).
		/// </summary>
		[Fact]
		public void UnderWaterOxygenRunsOutThenThePlayerDrowns()
		{
			var player = _world.Player;
			var map = _world.Resolve<IMap>();
			var placed = new System.Collections.Generic.List<(Vector3i cell, byte id, byte metadata)>();
			void Put(Vector3i cell, byte block)
			{
				placed.Add((cell, map.GetBlockData(cell).Id, map.GetBlockData(cell).Metadata));
				_world.Put(cell, block);
			}
			Vector3i Feet() => new Vector3i(player.Position3I.X, (int) player.BoundingBox.min.y, player.Position3I.Z);

			EngineLoop.FixedStep = 0.25f;
			try
			{
				// The player may still be falling, or waiting for its chunks, after a respawn; the pool
				// is built where it stands (the head a cell over the feet, the cap clear of it).
				Assert.True(GameHarness.RunUntil(() => player.BoundingBox.min.y < Feet().Y + 0.2f && map.GetBlockData(Feet() + new Vector3i(0, -1, 0)).IsOpaque, 30), "not standing: at " + player.BoundingBox.min + " over block " + map.GetBlockData(Feet() + new Vector3i(0, -1, 0)).Id);
				// Water at the feet and the head, walled and capped with stone: still water has no
				// flow to push the head out into air (which refills the oxygen at once).
				var feet = Feet();
				var head = feet + new Vector3i(0, 1, 0);
				foreach (var side in new[] {new Vector3i(1, 0, 0), new Vector3i(-1, 0, 0), new Vector3i(0, 0, 1), new Vector3i(0, 0, -1)})
				{
					Put(feet + side, 1);
					Put(head + side, 1);
				}
				Put(head + new Vector3i(0, 1, 0), 1);
				Put(feet, 9);
				Put(head, 9);

				Assert.True(GameHarness.RunUntil(() => player.Breath.IsUnderwater, 15), "not under water");
				Assert.True(GameHarness.RunUntil(() => player.Breath.IsUnderwater && player.Breath.OxygenPoints < 10, 10), "oxygen kept");
				Assert.True(GameHarness.RunUntil(() => player.Breath.IsUnderwater && player.Breath.OxygenPoints == 0, 30), "oxygen never ran out");
				var health = player.Health;
				Assert.True(GameHarness.RunUntil(() => player.Breath.IsUnderwater && player.Health < health, 10), "no drowning");
			}
			finally
			{
				EngineLoop.FixedStep = 0f;
				for (var i = placed.Count - 1; i >= 0; i--)
					_world.Put(placed[i].cell, placed[i].id, placed[i].metadata);
			}
		}

		/// <summary>
		/// A bed tapped by day leaves the time as it is; tapped at night it makes the bed the spawn
		/// and, after the fade, skips the night to the morning.
		/// </summary>
		[Fact]
		public void ABedSkipsOnlyTheNightAndBecomesTheSpawn()
		{
			var player = _world.Player;
			var time = _world.Resolve<IToolsService>().TimeController;
			var bed = player.Position3I + new Vector3i(2, 0, 0);
			_world.Put(bed, 26);
			Assert.False(time.IsSleepingTime);
			var ticks = time.Ticks;
			_world.Tap(bed);
			GameHarness.RunFrames(5);
			Assert.InRange(time.Ticks - ticks, 0, 40);
			Assert.Null(player.SpawnPosition);

			((IChangeTime) time).AddTicks(13000 - time.DayTicks);
			Assert.True(time.IsSleepingTime);
			_world.Tap(bed);
			Assert.Equal((Vector3) bed, player.SpawnPosition);
			Assert.True(GameHarness.RunUntil(() => time.DayTicks >= 23458, 10), "the night went on");
			Assert.InRange(time.DayTicks, 23458, 23458 + 40);
		}

		/// <summary>
		/// The foot of a south-facing bed, whose head lies toward -z, collides over both cells of the bed.
		/// </summary>
		[Fact]
		public void TheFootOfASouthFacingBedCollidesOverBothCells()
		{
			var foot = _world.Player.Position3I + new Vector3i(-2, 0, 0);
			_world.Put(foot, 26);
			var box = Assert.Single(_world.Resolve<IBlockSet>()[26].GetCollisionBoundingBoxes(foot, 0));
			Assert.True(box.Contains((Vector3) foot + new Vector3(0.5f, 0.3f, 0.5f)), "not over the foot's cell");
			Assert.True(box.Contains((Vector3) foot + new Vector3(0.5f, 0.3f, -0.5f)), "not over the head's cell");
		}
	}
}
