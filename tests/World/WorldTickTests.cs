using System.Linq;
using System.Reflection;
using Planet.Controller.Environment;
using Planet.Controller;
using Planet.Enums;
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Entity.Mobs;
using Planet.Service.Singleplayer.Physics;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Service.Environment;
using Planet.Service.Map;
using Planet.Service.Tools;
using Planet.Tools.Map;
using UnityEngine;
using Xunit;

namespace Planet.Tests.World
{
	/// <summary>The world's ticks in a survival world entered from the main menu.</summary>
	public class WorldTickTests : IClassFixture<SurvivalWorld>
	{
		private readonly SurvivalWorld _world;

		public WorldTickTests(SurvivalWorld world)
		{
			_world = world;
		}

		/// <summary>A place in the air over the player's ground, away from the player and above the trees' crowns.</summary>
		private Vector3i Aloft(int dx, int dz)
		{
			var p = _world.Player.Position3I;
			return new Vector3i(p.X + dx, p.Y + 24, p.Z + dz);
		}

		/// <summary>A chunk's content, where its temperature and precipitation are kept.</summary>
		private static IChunkContent ContentOf(object chunk)
		{
			return (IChunkContent) typeof(Chunk).GetField("_content", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(chunk);
		}

		/// <summary>The world's time runs on: the day turns to night and the sunlight dims.</summary>
		[Fact]
		public void TheDayTurnsToNightAndTheSunlightDims()
		{
			var time = _world.Resolve<IToolsService>().TimeController;
			var sun = _world.Resolve<ISunLightService>();
			Assert.True(time.IsDay);
			Assert.Equal(0f, sun.LightOffset);
			var ticks = time.Ticks;
			GameHarness.RunFrames(10);
			Assert.True(time.Ticks > ticks, "time stood still");

			// Most of the day is skipped with the game's own time change (as sleeping does); the
			// last hour of the evening passes tick by tick.
			((IChangeTime) time).AddTicks(12800 - time.DayTicks);
			Assert.False(time.IsNight);
			EngineLoop.FixedStep = 1f;
			try
			{
				Assert.True(GameHarness.RunUntil(() => time.IsNight, 10), "no night came");
				Assert.True(sun.LightOffset < 0f, "the light stayed");
			}
			finally
			{
				EngineLoop.FixedStep = 0f;
			}
		}

		/// <summary>
		/// Rain set while the player's chunk can't precipitate shows nothing there; once the chunk
		/// can, the precipitation fades in from clear (the fade starts every layer transparent).
		/// </summary>
		[Fact]
		public void RainSetWhereItCantFallFadesInOnceItCan()
		{
			var weather = _world.Resolve<IWeatherController>();
			var chunk = _world.Resolve<IMap>().GetChunk(_world.Player.ChunkPosition);
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
			var content = ContentOf(chunk);
			var open = content.CanPrecipitate;
			var view = typeof(WeatherController).GetField("_weatherView", flags).GetValue(weather);
			var snow = ((MeshRenderer) typeof(Planet.View.Environment.WeatherView).GetField("_snowRenderer", flags).GetValue(view)).sharedMaterial;
			EngineLoop.FixedStep = 0.01f;
			try
			{
				content.CanPrecipitate = false;
				_world.Resolve<IEnvironmentController>().ToggleWeatherState(protocol.pWeatherState.PRECIPITATION);
				GameHarness.RunFrames(5);
				snow.color = Color.white;
				content.CanPrecipitate = true;
				Assert.True(GameHarness.RunUntil(() => weather.CurrentWeatherState == protocol.pWeatherState.PRECIPITATION && snow.color.a < 0.35f, 30), "the precipitation did not fade in");
			}
			finally
			{
				content.CanPrecipitate = open;
				_world.Resolve<IEnvironmentController>().ToggleWeatherState(protocol.pWeatherState.CLEAR);
				GameHarness.RunUntil(() => weather.CurrentWeatherState == protocol.pWeatherState.CLEAR, 10);
				EngineLoop.FixedStep = 0f;
			}
		}

		/// <summary>A water source put on a floor flows out over it.</summary>
		[Fact]
		public void WaterFlowsOutFromASource()
		{
			var map = _world.Resolve<IMap>();
			var source = Aloft(0, -8);
			for (var dx = -2; dx <= 2; dx++)
				for (var dz = -2; dz <= 2; dz++)
					_world.Put(source + new Vector3i(dx, -1, dz), 1);
			_world.Use(326, source);

			var side = source + new Vector3i(1, 0, 0);
			Assert.True(GameHarness.RunUntil(() => map.GetBlockData(side).Id == 8 || map.GetBlockData(side).Id == 9, 10), "the water stayed put");
			Assert.True(GameHarness.RunUntil(() => map.GetBlockData(source + new Vector3i(-2, 0, 0)).Id == 8, 10), "the water did not reach the floor's edge");
		}

		/// <summary>
		/// In a stone trench, lava poured at one end flows its three blocks; water poured at the other
		/// end flows onto the lava's last block and leaves cobblestone there.
		/// </summary>
		[Fact]
		public void WaterFlowingOntoLavaLeavesStone()
		{
			var map = _world.Resolve<IMap>();
			var start = Aloft(-3, 4);
			for (var dx = -1; dx <= 7; dx++)
			{
				var cell = start + new Vector3i(dx, 0, 0);
				if (dx < 0 || dx > 6)
				{
					_world.Put(cell, 1);
					continue;
				}
				_world.Put(cell + Vector3i.Down, 1);
				_world.Put(cell + Vector3i.Forward, 1);
				_world.Put(cell + Vector3i.Back, 1);
			}
			var lavaEnd = start + new Vector3i(3, 0, 0);
			_world.Use(327, start);
			Assert.True(GameHarness.RunUntil(() => map.GetBlockData(lavaEnd).Id == 10 || map.GetBlockData(lavaEnd).Id == 11, 15), "the lava did not flow");

			_world.Use(326, start + new Vector3i(6, 0, 0));
			Assert.True(GameHarness.RunUntil(() => map.GetBlockData(lavaEnd).Id == 4, 15), "no cobblestone where the water met the lava");
		}

		/// <summary>
		/// In a chunk made cold, still water kept in stone freezes as the world ticks: the water
		/// cells of a checkerboard over the chunk (above all else there, on a stone floor) each have
		/// a shore on every side.
		/// </summary>
		[Fact]
		public void StillWaterByAShoreFreezesInTheCold()
		{
			var map = _world.Resolve<IMap>();
			var at = Chunk.ToChunkPosition(_world.Player.Position3I) + new Vector2i(2, 0);
			var chunk = map.GetChunk(at.X, at.Z);
			Assert.True(chunk != null && !chunk.IsStub, "the chunk is not loaded");
			var y = chunk.PrecipitationHeightMap.SelectMany(c => c).Max() + 1;
			var water = new System.Collections.Generic.List<Vector3i>();
			// Put as the world's Put does, the frames after them run once for all.
			var blocks = _world.Resolve<IBlocksProcessService>();
			for (var x = 0; x < 16; x++)
				for (var z = 0; z < 16; z++)
				{
					var cell = Chunk.ToWorldPosition(at, new Vector3i(x, y, z));
					if ((x + z) % 2 == 0 && x > 0 && x < 15 && z > 0 && z < 15)
						water.Add(cell);
					else
						blocks.PutBlockData(1, 0, cell);
				}
			foreach (var cell in water)
				blocks.PutBlockData(1, 0, cell + Vector3i.Down);
			foreach (var cell in water)
				blocks.PutBlockData(9, 0, cell);
			GameHarness.RunFrames(10);
			Assert.All(water, c => Assert.Equal(9, map.GetBlockData(c).Id));
			var content = ContentOf(chunk);
			var temperature = content.Temperature;
			content.Temperature = -0.5f;
			EngineLoop.FixedStep = 0.25f;
			try
			{
				Assert.True(GameHarness.RunUntil(() => water.Any(c => map.GetBlockData(c).Id == 79), 20), "no water froze");
			}
			finally
			{
				EngineLoop.FixedStep = 0f;
				content.Temperature = temperature;
			}
		}

		/// <summary>
		/// Bone meal on a sugar cane one block high, with a stone two cells over it, grows the cane
		/// into the air between and leaves the stone.
		/// </summary>
		[Fact]
		public void BoneMealGrowsSugarCaneUpToTheStoneOverIt()
		{
			var map = _world.Resolve<IMap>();
			var cane = Aloft(4, -4);
			var water = cane + new Vector3i(1, -1, 0);
			foreach (var side in new[] {Vector3i.Down, Vector3i.Right, Vector3i.Forward, Vector3i.Back})
				_world.Put(water + side, 1);
			_world.Put(cane + Vector3i.Down, 3);
			_world.Put(water, 9);
			_world.Put(cane, 83);
			_world.Put(cane + new Vector3i(0, 2, 0), 1);
			_world.Hold(351, 1, 15);
			_world.Resolve<IBlocksProcessService>().ApplyItemToBlock(cane, new protocol.pItem {type = 351, metadata = 15}, 83);
			GameHarness.RunFrames(2);

			Assert.Equal(83, map.GetBlockData(cane + Vector3i.Up).Id);
			Assert.Equal(1, map.GetBlockData(cane + new Vector3i(0, 2, 0)).Id);
		}

		/// <summary>
		/// A young pumpkin stem, with no fruit beside it, is built within its own cell, standing on
		/// the farmland, each time its cell is built.
		/// </summary>
		[Fact]
		public void AYoungStemIsBuiltStandingInItsCell()
		{
			var map = _world.Resolve<IMap>();
			var stem = Aloft(-4, 8);
			_world.Put(stem + Vector3i.Down, 60);
			_world.Put(stem, 104);
			var data = map.GetBlockData(stem);
			data.FacesMask = 1;
			var block = _world.Resolve<IBlockSet>()[104];
			for (var build = 0; build < 2; build++)
			{
				var mesh = _world.Resolve<IMeshDataFactory>().Create();
				Assert.True(block.Build(Vector3i.Zero, stem, mesh, false, data, block));
				Assert.All(mesh.Vertices, v => Assert.InRange(v.y, 0f, 1f));
			}
		}

		/// <summary>
		/// Fire with nothing under it goes out, fire on netherrack burns on, and fire among wool
		/// catches on and burns it.
		/// </summary>
		[Fact]
		public void FireGoesOutWithoutFuelBurnsOnNetherrackAndBurnsWool()
		{
			var map = _world.Resolve<IMap>();
			var lone = Aloft(0, 8);
			var hearth = Aloft(-8, 0);
			_world.Put(hearth + new Vector3i(0, -1, 0), 87);
			_world.Use(259, hearth);
			_world.Use(259, lone);
			Assert.True(GameHarness.RunUntil(() => map.GetBlockData(lone).Id == 0, 15), "the fire burned on in the air");

			var fire = Aloft(8, 0);
			var wool = new[] {new Vector3i(0, -1, 0), new Vector3i(1, 0, 0), new Vector3i(-1, 0, 0), new Vector3i(0, 0, 1), new Vector3i(0, 0, -1)};
			foreach (var w in wool)
				_world.Put(fire + w, 35);
			_world.Use(259, fire);
			// The catching is a roll on each of the fire's ticks: a tenth of a second a frame gives it enough of them.
			EngineLoop.FixedStep = 0.1f;
			try
			{
				Assert.True(GameHarness.RunUntil(() => System.Array.Exists(wool, w => map.GetBlockData(fire + w).Id != 35), 20), "the wool did not burn");
			}
			finally
			{
				EngineLoop.FixedStep = 0f;
			}
			Assert.Equal(51, map.GetBlockData(hearth).Id);
		}

		/// <summary>
		/// Lightning striking by a mob hits it: a cow is burnt, a pig turns into a zombie pigman, a
		/// creeper is charged.
		/// </summary>
		[Theory]
		[InlineData(EntityType.Cow, 0)]
		[InlineData(EntityType.Pig, 8)]
		[InlineData(EntityType.Creeper, -8)]
		public void LightningStrikesTheMobBesideIt(EntityType type, int dx)
		{
			var physics = _world.Resolve<IEntityPhysicsService>();
			// High in the air, each case at its own place, so that nothing else stands in the
			// strike's reach.
			var place = Aloft(dx, 0) + new Vector3i(0, 12, 0);
			var mob = _world.Spawn(type, (Vector3) place + new Vector3(0.5f, 0, 0.5f));
			var pigmen = _world.Mobs().Count(m => m.EntityType == EntityType.ZombiePigman);

			physics.StrikeLightning(place, 3);
			GameHarness.RunFrames(2);

			switch (type)
			{
				case EntityType.Cow:
					Assert.True(((ILivingEntity) mob).Health < ((ILivingEntity) mob).MaxHealth, "the cow was not burnt");
					break;
				case EntityType.Pig:
					Assert.Null(physics.GetEntity(mob.Id));
					Assert.Equal(pigmen + 1, _world.Mobs().Count(m => m.EntityType == EntityType.ZombiePigman));
					break;
				case EntityType.Creeper:
					Assert.True(((ICreeper) mob).IsCharged, "the creeper was not charged");
					break;
			}
			if (physics.GetEntity(mob.Id) != null)
				physics.RemoveEntity(mob.Id);
		}

		/// <summary>A lever switched on powers the redstone dust beside it; switched off, the dust goes dark.</summary>
		[Fact]
		public void ALeverPowersTheRedstoneBesideIt()
		{
			var map = _world.Resolve<IMap>();
			var wire = Aloft(-4, -4);
			var lever = wire + new Vector3i(1, 0, 0);
			for (var dx = 0; dx <= 1; dx++)
				_world.Put(wire + new Vector3i(dx, -1, 0), 1);
			_world.Put(wire, 55);
			_world.Put(lever, 69, 5);
			Assert.Equal(0, map.GetBlockData(wire).Metadata);

			_world.Tap(lever);
			Assert.True(GameHarness.RunUntil(() => map.GetBlockData(wire).Metadata > 0, 15), "the dust stayed dark");
			_world.Tap(lever);
			Assert.True(GameHarness.RunUntil(() => map.GetBlockData(wire).Metadata == 0, 15), "the dust stayed lit");
		}
	}
}
