/*
 * Models the enderman: an aggressive mob that can carry and place certain blocks, teleport, and
 * take water damage through a compositor component. A static constructor fills three shared
 * tables: the blocks it may carry, keyed by id and metadata, plus its normal and rare drops. A
 * teleport resolves the target column to chunk and local coordinates and reads the chunk's height
 * map for the ground level. It then moves the entity and informs the physics service. Initialize,
 * Enable and Disable call the water damage component before the base behaviour.
 */
using System.Collections.Generic;
using LibNbt.Tags;
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Singleplayer;
using Planet.Service.Singleplayer.AITask;
using Planet.Service.Singleplayer.Components;
using Planet.Service.Singleplayer.Physics;
using Planet.Service.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using protocol;
using UnityEngine;

namespace Planet.Model.Singleplayer.Entity.Mobs
{
    public class Enderman : AggresiveMob, IEnderman
    {
        /// <summary>
        /// Set once by the static constructor and queried in this class only through
        /// IsBlockCarriable.
        /// </summary>
        private static readonly HashSet<ItemKey> CarriableBlocks;

        private static readonly List<Drop> DropCache;

        private static readonly List<Drop> RareDropsCache;

        private readonly IEntityPhysicsService _entityPhysicsService;
        private readonly IMobAITaskFactory _mobAiTaskFactory;

        public Enderman(Model.Map.IMap map, IToolsService toolsService, IMobAITaskFactory mobAiTaskFactory,
            ILivingEntityCompositor compositor, IEntityPhysicsService entityPhysicsService) : base(map, toolsService, mobAiTaskFactory, compositor)
        {
            _mobAiTaskFactory = mobAiTaskFactory;
            _entityPhysicsService = entityPhysicsService;
        }

        public BlockData? BlockInHand { get; set; }

        /// <summary>
        /// Looked up from the compositor by concrete type on every access rather than stored.
        /// </summary>
        public ISingleplayerWaterDamage SingleplayerWaterDamage
        {
            get { return Compositor.GetComponent<SingleplayerWaterDamage>(); }
        }

        public override float Height => 2.9F;

        public override float Width => 0.6F;

        public override float MaxHealth => 10;

        public override bool IsAiEnabled => true;

        protected override List<Drop> Drops => DropCache;

        protected override List<Drop> RareDrops => RareDropsCache;

        public override EntityType EntityType => EntityType.Enderman;

        /// <summary>
        /// Matches the exact id and metadata pair. Id 38 is accepted with metadata 1 to 8 and with
        /// the key built from the id alone, but with no other metadata.
        /// </summary>
        public bool IsBlockCarriable(BlockData blockData)
        {
            return CarriableBlocks.Contains(new ItemKey(blockData.Id, blockData.Metadata));
        }

        public void TeleportRandomly()
        {
            // X and Z each move by Random.Next(-32, 32). The Y offset is 0 because the final
            // height comes from the height map.
            var randomTeleport = Position3I + new Vector3i(Random.Next(-32, 32), 0, Random.Next(-32, 32));

            var chunkPosition = Planet.Model.Map.Chunk.ToChunkPosition(randomTeleport);
            var localPosition = Planet.Model.Map.Chunk.ToLocalPosition(randomTeleport);
            // The height map is indexed [x][z] by local position. The teleport's Y is that
            // column's value, whatever the entity's current height.
            var height = Map.GetChunk(chunkPosition).HeightMap[localPosition.X][localPosition.Z];

            TeleportTo(new Vector3(randomTeleport.X, height, randomTeleport.Z));
        }

        /// <summary>
        /// SetPosition comes first so the entity already holds the new position when the physics
        /// service is notified.
        /// </summary>
        public void TeleportTo(Vector3 position)
        {
            SetPosition(position);
            _entityPhysicsService.TeleportEntity(this);
        }

        public void TeleportToEntity(ILivingEntity entity)
        {
            var forward = entity.GetForward();
            // Steps back from the target by its forward vector, then converts the result to
            // Vector3i. For example, a target at (10.5, 64, 3.2) with a forward of (0, 0, 1) gives
            // (10.5, 64, 2.2) before the conversion.
            var teleportPosition = (Vector3i)(entity.Position - forward);

            var chunkPosition = Planet.Model.Map.Chunk.ToChunkPosition(teleportPosition);
            var localPosition = Planet.Model.Map.Chunk.ToLocalPosition(teleportPosition);
            var height = Map.GetChunk(chunkPosition).HeightMap[localPosition.X][localPosition.Z];

            // X and Z are whole-block coordinates from the Vector3i, and Y is the ground height of
            // that column.
            TeleportTo(new Vector3(teleportPosition.X, height, teleportPosition.Z));
        }

        public override void Initialize(long id, Vector3 position, float rotation, pMapEntityType mapEntityType, bool isSurvival)
        {
            // The water damage component is initialized with this entity before base.Initialize
            // runs.
            SingleplayerWaterDamage.Initialize(this);
            base.Initialize(id, position, rotation, mapEntityType, isSurvival);
        }

        /// <summary>
        /// The component is disabled first, then the base; Enable follows the same order.
        /// </summary>
        public override void Disable()
        {
            SingleplayerWaterDamage.Disable();
            base.Disable();
        }

        public override void Enable()
        {
            SingleplayerWaterDamage.Enable();
            base.Enable();
        }

        /// <summary>
        /// The creative list keeps block placing and taking but has no attack or target tasks.
        /// </summary>
        protected override void InitCreativeAI()
        {
            Tasks.AddTask(0, _mobAiTaskFactory.CreateEntityAISwimming().Initialize(this));
            Tasks.AddTask(7, _mobAiTaskFactory.CreateEntityAIWander().Initialize(this, 10));
            Tasks.AddTask(8, _mobAiTaskFactory.CreateEntityAIWatchClosest().Initialize(this, typeof(SurvivalSingleplayerPlayer), 8f));
            Tasks.AddTask(8, _mobAiTaskFactory.CreateEntityAILookIdle().Initialize(this));
            Tasks.AddTask(9, _mobAiTaskFactory.CreatEntityAIPlaceBlock().Initialize(this));
            Tasks.AddTask(10, _mobAiTaskFactory.CreateEntityAITakeBlock().Initialize(this));
        }

        /// <summary>
        /// Adds AttackOnCollide against SurvivalSingleplayerPlayer at priority 2. Targets come from
        /// FindPlayer, with 16, 0 and true, and then from HurtByTarget.
        /// </summary>
        protected override void InitSurvivalAI()
        {
            Tasks.AddTask(0, _mobAiTaskFactory.CreateEntityAISwimming().Initialize(this));
            Tasks.AddTask(2, _mobAiTaskFactory.CreateEntityAIAttackOnCollide().Initialize(this, typeof(SurvivalSingleplayerPlayer), false));
            Tasks.AddTask(7, _mobAiTaskFactory.CreateEntityAIWander().Initialize(this, 10));
            Tasks.AddTask(8, _mobAiTaskFactory.CreateEntityAIWatchClosest().Initialize(this, typeof(SurvivalSingleplayerPlayer), 8f));
            Tasks.AddTask(8, _mobAiTaskFactory.CreateEntityAILookIdle().Initialize(this));
            Tasks.AddTask(9, _mobAiTaskFactory.CreatEntityAIPlaceBlock().Initialize(this));
            Tasks.AddTask(10, _mobAiTaskFactory.CreateEntityAITakeBlock().Initialize(this));

            TargetTasks.AddTask(1, _mobAiTaskFactory.CreateEntityAIFindPlayer().Initialize(this, 16, 0, true));
            TargetTasks.AddTask(2, _mobAiTaskFactory.CreateEntityAIHurtByTarget().Initialize(this, false));
        }

        /// <summary>
        /// Runs once before the type is first used, so all instances share the three tables built
        /// here.
        /// </summary>
        static Enderman()
        {
            CarriableBlocks = new HashSet<ItemKey> // cache static fields for extra performance
            {
                new ItemKey(3),
                new ItemKey(3, 1),
                new ItemKey(3, 2),
                new ItemKey(2),
                new ItemKey(13),
                new ItemKey(103),
                new ItemKey(86),
                new ItemKey(110),
                new ItemKey(40),
                new ItemKey(39),
                new ItemKey(12),
                new ItemKey(12, 1),
                new ItemKey(46),
                new ItemKey(87),
                new ItemKey(81),
                new ItemKey(82),
                new ItemKey(38),
                new ItemKey(38, 1),
                new ItemKey(38, 2),
                new ItemKey(38, 3),
                new ItemKey(38, 4),
                new ItemKey(38, 5),
                new ItemKey(38, 6),
                new ItemKey(38, 7),
                new ItemKey(38, 8)
            };

            DropCache = new List<Drop> // cache static fields for extra performance
            {
                new Drop(new ItemKey(348), 5F, 3),
                new Drop(new ItemKey(369), 5F, 1),
                new Drop(new ItemKey(372), 5F, 1)
            };

            RareDropsCache = new List<Drop> // cache static fields for extra performance
            {
                new Drop(new ItemKey(265)),
                new Drop(new ItemKey(391)),
                new Drop(new ItemKey(392)),
                new Drop(new ItemKey(370)),
                new Drop(new ItemKey(378)),
                new Drop(new ItemKey(349)),
                new Drop(new ItemKey(349, 1)),
                new Drop(new ItemKey(349, 2)),
                new Drop(new ItemKey(349, 3))
            };
        }
    }
}
