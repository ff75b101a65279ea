using System;
using System.IO;
using System.Linq;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Singleplayer.Entity;
using Planet.Service.Singleplayer.ActionProcessor;
using Planet.Service.Singleplayer.ChunkContent.Biome;
using Planet.Service.Singleplayer.MobGenerator;
using Planet.Service.Singleplayer.Physics;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using protocol;
using UnityEngine;
using Xunit;

namespace Planet.Tests.World
{
	/// <summary>Mobs in a survival world entered from the main menu.</summary>
	public class MobTests : IClassFixture<SurvivalWorld>
	{
		private readonly SurvivalWorld _world;

		public MobTests(SurvivalWorld world)
		{
			_world = world;
		}

		private Vector3 NearThePlayer(float dx, float dz)
		{
			var p = _world.Player.Position;
			return new Vector3(p.x + dx, p.y + 0.5f, p.z + dz);
		}

		/// <summary>As the world's time passes, creatures spawn in the chunks around the player.</summary>
		[Fact]
		public void CreaturesSpawnAsTimePasses()
		{
			var present = new System.Collections.Generic.HashSet<long>(_world.Mobs().Select(m => m.Id));
			EngineLoop.FixedStep = 1f;
			try
			{
				Assert.True(GameHarness.RunUntil(() => _world.Mobs().Any(m => m.CreatureType == CreatureType.Creature && !present.Contains(m.Id)), 25), "no creature spawned");
			}
			finally
			{
				EngineLoop.FixedStep = 0f;
			}
		}

		/// <summary>
		/// Every mob a biome lists (plains and savanna among them) has a spawner bound, so no chunk's
		/// spawning meets a missing one.
		/// </summary>
		[Fact]
		public void EveryMobABiomeListsHasASpawner()
		{
			var spawners = _world.Resolve<IProcessFactory<IMobGenerator>>();
			foreach (var biome in _world.Resolve<IBiomeLibrary>().BiomesList.Values)
				foreach (var type in new[] {CreatureType.Creature, CreatureType.Monster})
					foreach (SpawnListEntry entry in biome.GetSpawnableList(type))
						Assert.True(spawners.GetProcessor(entry.EntityType.FastToString()) != null, entry.EntityType + " in " + biome.GetType().Name + " has no spawner");
		}

		/// <summary>
		/// The player's hits lower a cow's health; the killing hit removes it and leaves its meat
		/// (on the ground, or picked up by the player standing by).
		/// </summary>
		[Fact]
		public void HitsHurtACowAndKillingItLeavesItsMeat()
		{
			var cow = (ILivingEntity) _world.Spawn(EntityType.Cow, NearThePlayer(1.5f, 0));
			var id = ((ISingleplayerEntity) cow).Id;
			_world.Hold(276);
			_world.Actions.HitEntityAction(id, ((ISingleplayerEntity) cow).ChunkPosition);
			GameHarness.RunFrames(2);
			Assert.True(cow.Health < cow.MaxHealth, "the hit did no harm");

			Assert.True(GameHarness.RunUntil(() =>
			{
				_world.Actions.HitEntityAction(id, ((ISingleplayerEntity) cow).ChunkPosition);
				return !cow.IsAlive;
			}, 15), "the cow did not die");
			Assert.True(GameHarness.RunUntil(() => _world.Items().Any(i => i.ItemStack.Item.Id == 363 || i.ItemStack.Item.Id == 364) ||
				_world.Player.SingleplayerInventory.MainInventory.Any(i => i != null && !i.IsEmpty && (i.Item.Id == 363 || i.Item.Id == 364)), 5), "no meat dropped");
		}

		/// <summary>A wolf tamed with a bone joins its owner's attack: the cow the player hits becomes its target.</summary>
		[Fact]
		public void ATamedWolfTakesOnTheCowItsOwnerHits()
		{
			var wolf = (ITameableEntity) _world.Spawn(EntityType.Wolf, NearThePlayer(-1.5f, 0));
			_world.Hold(352);
			_world.Actions.ApplyItemToEntityAction(wolf.Id, wolf.ChunkPosition, new pItem {type = 352});
			Assert.True(GameHarness.RunUntil(() => wolf.Tame.IsTamed, 5), "the wolf was not tamed");
			var cow = (ILivingEntity) _world.Spawn(EntityType.Cow, NearThePlayer(1.5f, 0));
			_world.Hold(280);
			_world.Actions.HitEntityAction(cow.Id, cow.ChunkPosition);
			Assert.True(GameHarness.RunUntil(() => wolf.AttackTarget == cow, 10), "the wolf did not take on the cow");
			var physics = _world.Resolve<IEntityPhysicsService>();
			foreach (var mob in new[] {wolf.Id, cow.Id})
				if (physics.GetEntity(mob) != null)
					physics.RemoveEntity(mob);
		}

		/// <summary>An arrow shot from the bow at a cow flies and wounds it, and uses an arrow up.</summary>
		[Fact]
		public void AnArrowShotFromTheBowWoundsACow()
		{
			// A clear stretch of ground between the player and the cow, roofed and cleared from the top
			// so no sand or gravel above falls into it.
			var p = _world.Player.Position3I;
			for (var dz = 1; dz <= 4; dz++)
			{
				_world.Put(new Vector3i(p.X, p.Y - 1, p.Z - dz), 1);
				_world.Put(new Vector3i(p.X, p.Y + 2, p.Z - dz), 1);
				_world.Put(new Vector3i(p.X, p.Y + 1, p.Z - dz), 0);
				_world.Put(new Vector3i(p.X, p.Y, p.Z - dz), 0);
			}
			var cow = _world.Spawn(EntityType.Cow, new Vector3(p.X + 0.5f, p.Y, p.Z - 3.5f));
			GameHarness.RunFrames(5);
			var inventory = _world.Player.SingleplayerInventory;
			inventory[inventory.CurrentInventorySlot + 1] = _world.Resolve<Planet.Model.Map.Item.IItemStackFactory>().CreateItemStack(262, 5);
			_world.Hold(261);
			var shots = 0;
			var frames = 0;
			// The cow may wander off its spot: the player aims again at it until a shot tells.
			Assert.True(GameHarness.RunUntil(() =>
			{
				if (frames++ % 30 == 0)
				{
					var from = _world.Player.Position + Vector3.up * (_world.Player.Height - 0.2f);
					var to = cow.Position + Vector3.up * (cow.Height / 2);
					_world.Actions.ShootAction((to - from).normalized * 2f);
					shots++;
				}
				return ((ILivingEntity) cow).Health < ((ILivingEntity) cow).MaxHealth;
			}, 10), "every arrow missed");
			Assert.Equal(5 - shots, inventory[inventory.CurrentInventorySlot + 1].StackSize);
		}

		/// <summary>
		/// A pig follows the carrot in the player's hand along a clear stretch of ground, and no
		/// automatic "Uncaught exception" report is filed meanwhile.
		/// </summary>
		[Fact]
		public void APigFollowsTheCarrotInThePlayersHand()
		{
			var p = _world.Player.Position3I;
			for (var dx = 1; dx <= 6; dx++)
			{
				_world.Put(new Vector3i(p.X + dx, p.Y - 1, p.Z), 1);
				_world.Put(new Vector3i(p.X + dx, p.Y, p.Z), 0);
				_world.Put(new Vector3i(p.X + dx, p.Y + 1, p.Z), 0);
			}
			var reports = Path.Combine(Application.persistentDataPath, "Reports");
			Func<int> autoReports = () => Directory.Exists(reports) ? Directory.GetFiles(reports, "*-Auto.txt").Length : 0;
			var filed = autoReports();
			// No other animal (the wounded cow of the bow test, a spawned one) stands in the way.
			var physics = _world.Resolve<IEntityPhysicsService>();
			_world.Mobs().ForEach(m => physics.RemoveEntity(m.Id));
			var pig = _world.Spawn(EntityType.Pig, new Vector3(p.X + 6.5f, p.Y, p.Z + 0.5f));
			_world.Hold(391);

			Assert.True(GameHarness.RunUntil(() => Vector3.Distance(pig.Position, _world.Player.Position) < 3.5f, 15), "the pig did not follow the carrot");
			Assert.Equal(filed, autoReports());
			physics.RemoveEntity(pig.Id);
		}

		/// <summary>
		/// An iron golem built with a pumpkin rises from its blocks; an iron block put beside its
		/// body before is not taken with them.
		/// </summary>
		[Fact]
		public void AnIronGolemTakesOnlyItsOwnBlocks()
		{
			var head = IronGolemBody(-4, 0);
			var beside = head + new Vector3i(-1, -1, 0);
			_world.Put(beside, 42);
			RaiseIronGolem(head);
			Assert.Equal(42, _world.Resolve<IMap>().GetBlockData(beside).Id);
		}

		/// <summary>A second iron golem rises where it was built, as the first does.</summary>
		[Fact]
		public void EveryIronGolemRisesWhereItWasBuilt()
		{
			foreach (var dx in new[] {0, 4})
			{
				var head = IronGolemBody(dx, 4);
				var golem = RaiseIronGolem(head);
				var built = new Vector3(head.X, head.Y - 2, head.Z);
				Assert.True(Vector3.Distance(golem.Position, built) < 1.5f, "built at " + built + ", rose at " + golem.Position);
			}
		}

		/// <summary>
		/// Builds the iron blocks of a golem on a stone floor beside the player (near enough that it
		/// does not follow the player), its arms along z, in cleared air under a stone roof (cleared
		/// from the top down, so no sand above falls in); returns where its head goes.
		/// </summary>
		private Vector3i IronGolemBody(int dx, int dz)
		{
			var p = _world.Player.Position3I;
			var head = new Vector3i(p.X + dx, p.Y + 2, p.Z + dz);
			for (var x = -1; x <= 1; x++)
				for (var z = -1; z <= 1; z++)
					for (var y = 2; y >= -3; y--)
						_world.Put(head + new Vector3i(x, y, z), (byte) (y == -3 || y == 2 ? 1 : 0));
			foreach (var body in new[] {new Vector3i(0, -2, 0), new Vector3i(0, -1, -1), new Vector3i(0, -1, 0), new Vector3i(0, -1, 1)})
				_world.Put(head + body, 42);
			return head;
		}

		/// <summary>Puts the pumpkin on a golem's body and returns the golem that rises, taken out of the world again.</summary>
		private IMob RaiseIronGolem(Vector3i head)
		{
			var present = new System.Collections.Generic.HashSet<long>(_world.Mobs().Select(m => m.Id));
			_world.Put(head, 86);
			IMob golem = null;
			Assert.True(GameHarness.RunUntil(() => (golem = _world.Mobs().FirstOrDefault(m => m is Planet.Model.Singleplayer.Entity.Mobs.IIronGolem && !present.Contains(m.Id))) != null, 5), "no iron golem rose");
			Assert.Equal(0, _world.Resolve<IMap>().GetBlockData(head + new Vector3i(0, -1, 0)).Id);
			_world.Resolve<IEntityPhysicsService>().RemoveEntity(golem.Id);
			return golem;
		}

		/// <summary>TNT lit with flint and steel explodes after its fuse and breaks the blocks around it.</summary>
		[Fact]
		public void LitTntExplodesAndBreaksTheGroundAround()
		{
			var map = _world.Resolve<IMap>();
			var p = _world.Player.Position3I;
			var tnt = new Vector3i(p.X + 12, p.Y + 4, p.Z + 12);
			var ground = tnt + new Vector3i(0, -1, 0);
			_world.Put(ground, 1);
			_world.Put(tnt, 46);
			_world.Use(259, tnt);
			Assert.Equal(0, map.GetBlockData(tnt).Id);

			EngineLoop.FixedStep = 0.1f;
			try
			{
				Assert.True(GameHarness.RunUntil(() => map.GetBlockData(ground).Id == 0, 15), "the ground stayed");
			}
			finally
			{
				EngineLoop.FixedStep = 0f;
			}
		}
	}
}
