/*
 * Spawns peaceful creatures and hostile monsters around the loaded map on time-controller ticks,
 * keeping per-type live counts under caps. Initialize sets the caps from the look radius, and
 * Start subscribes to ticks. Until Initialize runs, both caps are 0, so no generation happens.
 * Each generation pass queues one main-thread task per loaded chunk, and each task runs Decorate.
 * Decorate rolls a spawn group from the chunk's biome, places each mob at a valid, lit,
 * collision-free spot away from the player, and increments the count. Entity-removal events from
 * the physics service decrement the count, so the counters track mobs through their whole life.
 */
using Planet.Controller;
using Planet.Controller.Environment;
using Planet.Enums;
using Planet.Enums.Thread;
using Planet.Model;
using Planet.Model.Entity;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Model.Singleplayer.Map;
using Planet.Service.Environment;
using Planet.Service.Singleplayer.ActionProcessor;
using Planet.Service.Singleplayer.ChunkContent.Biome;
using Planet.Service.Singleplayer.ChunkContent.Generator;
using Planet.Service.Singleplayer.Difficulty;
using Planet.Service.Singleplayer.MobGenerator;
using Planet.Service.Singleplayer.Physics;
using Planet.Service.Tools;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenjector.Interface;
using Random = System.Random;

namespace Planet.Service.Singleplayer
{
    public class MobGeneratorService : IMobGeneratorService, IReleasable
    {
        /// <summary>
        /// Ticks between creature passes. Monster passes use MonsterMobsGenerateDelay, which is
        /// multiplied by 4 during the day.
        /// </summary>
        private const int CreatureMobsGenerateDelay = 400;
        /// <summary>
        /// Cap on spawn-height attempts per mob in Decorate.
        /// </summary>
        private const int MaxIterations = 10;
        /// <summary>
        /// Squared block distance, so mobs are never placed within 16 blocks of the player.
        /// </summary>
        private const int MinMobGenerationDistanceSqr = 16 * 16;
        private const int MonsterMobsGenerateDelay = 200;
        private readonly IBiomeLibrary _biomeLibrary;
        private readonly IEntityPhysicsService _entityPhysicsService;
        private readonly IEnvironmentController _environmentController;
        private readonly IGameDifficulty _gameDifficulty;
        private readonly IMap _map;
        private readonly IMapGenerator _mapGenerator;
        /// <summary>
        /// Seeded from the map seed, so spawn rolls repeat for a given seed when calls come in the
        /// same order. Decorate shares this one instance across every queued chunk task.
        /// </summary>
        private readonly Random _random;
        private readonly ISingleplayerPlayerHolder _singleplayerPlayerHolder;
        private readonly ISunLightService _sunLightService;
        private readonly IThreadController _threadController;
        private readonly IToolsService _toolsService;
        private int _creatureMaxCount;
        private int _creaturesCount;
        private bool _isSurvival;
        private IProcessFactory<IMobGenerator> _mobGeneratorFactory;
        private int _monsterMaxCount;
        private int _monstersCount;

        public MobGeneratorService(IToolsService toolsService,
            IMap map,
            ISingleplayerPlayerHolder singleplayerPlayerHolder,
            ISunLightService sunLightService,
            IBiomeLibrary biomeLibrary,
            IMapSeedHolder mapSeedHolder,
            IEntityPhysicsService entityPhysicsService,
            IEnvironmentController environmentController,
            IProcessFactory<IMobGenerator> mobGeneratorFactory,
            IMapGenerator mapGenerator,
            IGameDifficulty gameDifficulty,
            IThreadController threadController)
        {
            _toolsService = toolsService;
            _map = map;
            _singleplayerPlayerHolder = singleplayerPlayerHolder;
            _sunLightService = sunLightService;
            _biomeLibrary = biomeLibrary;
            _entityPhysicsService = entityPhysicsService;
            _mobGeneratorFactory = mobGeneratorFactory;
            _mapGenerator = mapGenerator;
            _gameDifficulty = gameDifficulty;
            _threadController = threadController;
            _environmentController = environmentController;
            _random = new Random(mapSeedHolder.Seed);

            // Keeps the live counts in step when mobs despawn or die. Release unsubscribes this
            // handler.
            _entityPhysicsService.EntityRemoved += EntityPhysicsServiceOnEntityRemoved;
        }

        #region IMobGeneratorService implementation

        /// <summary>
        /// Lowers the live count for the mob's type, freeing room under its cap. Any type other
        /// than Monster or Creature throws.
        /// </summary>
        public void DecrementMobsCount(CreatureType type)
        {
            switch (type)
            {
                case CreatureType.Monster:
                    _monstersCount--;
                    break;
                case CreatureType.Creature:
                    _creaturesCount--;
                    break;
                default: throw new ArgumentOutOfRangeException(nameof(type));
            }
        }

        /// <summary>
        /// Runs a generation pass straight away, ignoring the tick delays. Monsters are still
        /// skipped in peaceful mode.
        /// </summary>
        public void ForceGenerateMobs()
        {
            GenerateCreatureMobs();
            if (!_gameDifficulty.PeacefulMode)
            {
                GenerateMonsterMobs();
            }
        }

        /// <summary>
        /// Called by Decorate after each successful spawn. Like DecrementMobsCount, it throws for
        /// unknown types.
        /// </summary>
        public void IncrementMobsCount(CreatureType type)
        {
            switch (type)
            {
                case CreatureType.Monster:
                    _monstersCount++;
                    break;
                case CreatureType.Creature:
                    _creaturesCount++;
                    break;
                default: throw new ArgumentOutOfRangeException(nameof(type));
            }
        }

        /// <summary>
        /// Generation only starts after this subscription. The survival flag is passed to every mob
        /// that is later initialized.
        /// </summary>
        public void Start(bool isSurvival)
        {
            _isSurvival = isSurvival;
            _toolsService.TimeController.Tick += TimeControllerOnTick;
        }

        /// <summary>
        /// Sets the per-type caps from the chunklet look radius. The base counts 20 and 70 are
        /// scaled by the visible area divided by 256, times a per-radius factor. For radius 2:
        /// (3*2+1)^2/256 = 49/256 ≈ 0.191, and with factor 1.5 this gives 6 creatures and 20
        /// monsters.
        /// </summary>
        public void Initialize(int chunkletLookRadius)
        {
            var mod = 1f;
            switch (chunkletLookRadius)
            {
                case 2:
                    mod = 1.5f;
                    break;
                case 3:
                    mod = 1.25f;
                    break;
            }

            // For radius 3 this gives 81/256 ≈ 0.316, and with factor 1.25 the caps become 8
            // creatures and 28 monsters. Any radius besides 2 and 3 uses factor 1.
            float chunksMod = MathU.Pow((chunkletLookRadius + 1) * 2 + 1, 2f) / (16f * 16f);

            _creatureMaxCount = MathU.RoundToInt(20 * chunksMod * mod);
            _monsterMaxCount = MathU.RoundToInt(70 * chunksMod * mod);
        }

        public void Stop()
        {
            _toolsService.TimeController.Tick -= TimeControllerOnTick;
        }

        #endregion IMobGeneratorService implementation

        #region IReleasable implementation

        /// <summary>
        /// Stops ticking and unsubscribes from removal events. It then hands the generator factory
        /// back to the caller to release, and drops the reference to it.
        /// </summary>
        public IList<IReleasable> Release()
        {
            Stop();
            _entityPhysicsService.EntityRemoved -= EntityPhysicsServiceOnEntityRemoved;

            var list = new List<IReleasable>();
            list.Add((IReleasable) _mobGeneratorFactory);
            _mobGeneratorFactory = null;
            return list;
        }

        #endregion IReleasable implementation

        /// <summary>
        /// Only mobs count toward the caps. Other removed entities are ignored.
        /// </summary>
        private void EntityPhysicsServiceOnEntityRemoved(ISingleplayerEntity entity)
        {
            var mob = entity as IMob;
            if (mob != null)
            {
                DecrementMobsCount(mob.CreatureType);
            }
        }

        /// <summary>
        /// Creatures are tried every 400 ticks. Monsters are tried every 200 ticks at night and
        /// every 800 ticks by day, and never in peaceful mode.
        /// </summary>
        private void TimeControllerOnTick()
        {
            if (_toolsService.TimeController.Ticks % CreatureMobsGenerateDelay == 0)
            {
                GenerateCreatureMobs();
            }

            if (!_gameDifficulty.PeacefulMode)
            {
                var delay = MonsterMobsGenerateDelay;
                if (_toolsService.TimeController.IsDay)
                {
                    delay = MonsterMobsGenerateDelay * 4;
                }
                if (_toolsService.TimeController.Ticks % delay == 0)
                {
                    GenerateMonsterMobs();
                }
            }
        }

        /// <summary>
        /// Spawns at most one group of the given type into a single chunk. The group is checked
        /// step by step: chunk readiness, biome spawn list, a chance roll, chunk crowding, and the
        /// remaining room under the cap. Each mob is then placed or released on its own.
        /// </summary>
        private void Decorate(IChunk chunk, Random rnd, CreatureType type = CreatureType.Creature)
        {
            if (chunk == null || !chunk.IsReady)
            {
                return;
            }

            // The biome is read from the single column at local (15, 15) and stands for the whole
            // chunk.
            var biome = _biomeLibrary.BiomesList[(int) chunk.Biomes[15][15]];
            SpawnList mobs = biome.GetSpawnableList(type);
            if (mobs.Empty)
            {
                return;
            }

            SpawnListEntry spawnable = mobs.GetRandomItemWeighted(rnd);

            // The upper bound is exclusive, so +1 makes MaxGroupCount reachable.
            int count = rnd.Next(spawnable.MinGroupCount, spawnable.MaxGroupCount + 1);

            // Larger groups are rarer. A group of 2 spawns with chance 1/20 = 0.05, and a group of
            // 5 with 1/50.
            var chance = 1f / (10 * count);
            var rand = rnd.NextDouble();
            if (rand > chance)
            {
                return;
            }

            // Chunks that already hold more than 3 entities get no new spawns.
            if (_entityPhysicsService.EntityChunkList.ContainsKey(chunk.Position))
            {
                if (_entityPhysicsService.EntityChunkList[chunk.Position].Count > 3)
                {
                    return;
                }
            }

            // Asks for one more mob than the rolled group size, limited to the room left under the
            // cap. That room is read when the task runs, so chunk tasks later in the same pass see
            // counts raised by earlier ones.
            var amount = MathU.Clamp(count + 1, 0, GetAvailableGenerationAmount(type));

            // The generator is fetched by the entity type's name and builds the pack up front.
            // Each mob taken from it must end with either InitMob or ReleaseMob.
            var generator = _mobGeneratorFactory.GetProcessor(spawnable.EntityType.FastToString());
            generator.SetEnvironmentController(_environmentController);
            generator.CreateMobPack(amount);
            for (var i = 0; i < amount; i++)
            {
                IMob mob = generator.GetMob();
                var mobBornSuccess = false;

                int randX, randZ;
                int? y;
                var iterationCount = 0;
                do
                {
                    // Picks a random column within the 16×16 chunk. GetSpawnHeight returns null
                    // when that column has no room for the mob's rounded-up height, so another
                    // column is tried, up to MaxIterations times.
                    randX = rnd.Next(0, 16);
                    randZ = rnd.Next(0, 16);

                    y = _mapGenerator.GetSpawnHeight(chunk, rnd, randX, randZ, mob.CreatureType == CreatureType.Creature, MathU.CeilToInt(mob.Height));
                    iterationCount++;
                } while (!y.HasValue && iterationCount < MaxIterations);

                if (!y.HasValue)
                {
                    generator.ReleaseMob();
                    continue;
                }

                iterationCount = 0;

                var offset = new Vector3i(randX, y.Value, randZ);
                // The chunk-local offset is turned into map coordinates and then into a Unity
                // position for placing the mob.
                var worldPosition = Chunk.ToWorldPosition(chunk.Position, offset);
                Vector3 mobPos = Vector3i.Map2UnityPosition(worldPosition);

                // Mobs that would land within 16 blocks of the player are released.
                if (Vector3i.DistanceSquared(worldPosition, _singleplayerPlayerHolder.Player.Position3I) <
                    MinMobGenerationDistanceSqr)
                {
                    generator.ReleaseMob();
                    iterationCount++;
                    if (iterationCount >= MaxIterations) // Сам себя игрок может заспавнить
                    {
                        return;
                    }
                    continue;
                }

                mob.SetPositionAndBounds(mobPos);
                Bounds mobBounds = mob.BoundingBox;

                // A spawn is accepted only when the bounding box touches no blocks and the block
                // at its center is empty. The light there must also be inside the mob's required
                // range and above 0. The light is the larger of sky light shifted by the current
                // sun offset and block light, floored at 0.
                var nocollision = !_map.CollidedWithBlocks(mobBounds);
                var goodLight = false;
                if (nocollision)
                {
                    var mobPositionBlock = Vector3i.Unity2MapPosition(mobBounds.center);
                    BlockData mobBlockData = _map.GetBlockData(mobPositionBlock);
                    var iBlockLightLevel = Mathf.Max(0,
                        mobBlockData.SkyLight + _sunLightService.LightOffset, mobBlockData.BlockLight);

                    if (mobBlockData.IsEmpty
                        && iBlockLightLevel >= mob.GetMinRequiredSpawnLight()
                        && iBlockLightLevel <= mob.GetMaxRequiredSpawnLight() &&
                        iBlockLightLevel > 0)
                    {
                        goodLight = true;
                    }
                }
                if (nocollision & goodLight)
                {
                    mobBornSuccess = true;
                }

                if (mobBornSuccess)
                {
                    generator.InitMob(_isSurvival);
                    IncrementMobsCount(mob.CreatureType);
                }
                else
                {
                    generator.ReleaseMob();
                }
            }
        }

        private void GenerateCreatureMobs()
        {
            GenerateMobs(CreatureType.Creature);
        }

        /// <summary>
        /// Checks the cap once up front, then queues a main-thread task for every chunk position
        /// from MinChunk to MaxChunk inclusive. Each task looks up its chunk again when it runs and
        /// skips it if it is missing or disposed.
        /// </summary>
        private void GenerateMobs(CreatureType type)
        {
            if (GetMobCountOnMap(type) >= GetMaxMobCountOnMap(type))
            {
                return;
            }

            for (var x = _map.MinChunk.X; x <= _map.MaxChunk.X; x++)
            {
                for (var z = _map.MinChunk.Z; z <= _map.MaxChunk.Z; z++)
                {
                    var chunkPos = new Vector2i(x, z);
                    _threadController.AddTask(() =>
                    {
                        IChunk chunk = _map.GetChunk(chunkPos);
                        if (chunk != null && !chunk.IsDisposed)
                        {
                            Decorate(chunk, _random, type);
                        }
                    }, Priority.MainThread);
                }
            }
        }

        private void GenerateMonsterMobs()
        {
            GenerateMobs(CreatureType.Monster);
        }

        /// <summary>
        /// Room left under the cap. For example, with a cap of 20 and 17 alive, it returns 3.
        /// </summary>
        private int GetAvailableGenerationAmount(CreatureType type)
        {
            var count = GetMobCountOnMap(type);
            var max = GetMaxMobCountOnMap(type);
            var amount = max - count;

            return amount;
        }

        /// <summary>
        /// Any type other than Monster or Creature gets a cap of 0.
        /// </summary>
        private int GetMaxMobCountOnMap(CreatureType type)
        {
            switch (type)
            {
                case CreatureType.Monster:
                    return _monsterMaxCount;
                case CreatureType.Creature:
                    return _creatureMaxCount;
            }
            return 0;
        }

        /// <summary>
        /// Any non-monster type is counted as a creature here.
        /// </summary>
        private int GetMobCountOnMap(CreatureType type)
        {
            switch (type)
            {
                case CreatureType.Monster:
                    return _monstersCount;
                default:
                    return _creaturesCount;
            }
        }
    }
}
