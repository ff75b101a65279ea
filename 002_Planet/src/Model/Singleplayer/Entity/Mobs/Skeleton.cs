/*
 * Defines the skeleton, a sunlight-fearing ranged mob that can drop its head and returns static
 * drop lists shared by all skeletons. Initialize may switch the skin to StraySkinId when the
 * chunk's biome entry at [15][15] is 12, 13 or 140 and the block can see the sky. The ranged
 * attack then fires arrows that carry SlownesMetadata only for skin 3. Both AI lists handle water
 * and sun; survival adds wolf avoidance, arrow attacks and target tasks against players and iron
 * golems.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Singleplayer;
using Planet.Service.Singleplayer.AITask;
using Planet.Service.Singleplayer.Components;
using Planet.Service.Singleplayer.Physics;
using Planet.Service.Tools;
using protocol;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Planet.Model.Singleplayer.Entity.Mobs
{
    public class Skeleton : AggresiveMob, ISkeleton
    {
        /// <summary>
        /// This is the threshold on a Random.Range(0, 100) roll. Rolls run from 0 to 99 and the
        /// test is &lt;= 80, so 81 rolls in 100 pick the stray skin.
        /// </summary>
        private const int ChanceSpawnStraySkin = 80;
        private const int SlownesMetadata = 8202;
        private const int StraySkinId = 3;
        private readonly IEntityPhysicsService _entityPhysicsService;
        private readonly IMobAITaskFactory _mobAiTaskFactory;

        public Skeleton(IMap map, IToolsService toolsService, IMobAITaskFactory mobAiTaskFactory, IEntityPhysicsService entityPhysicsService, ILivingEntityCompositor compositor) : base(map, toolsService, mobAiTaskFactory, compositor)
        {
            _mobAiTaskFactory = mobAiTaskFactory;
            _entityPhysicsService = entityPhysicsService;
            StatusEffectsFactory.SetReversal();
        }

        protected override bool CanDropHead => true;
        /// <summary>
        /// Returns the shared static list itself, so a change to it would show on every skeleton.
        /// </summary>
        protected override List<Drop> Drops => DropCache;
        protected override int HeadMetadata => 0;
        protected override List<Drop> RareDrops => RareDropsChache;

        public void AttackEntityWithRangedAttack(ISingleplayerEntity livingEntity)
        {
            // Worked example: for a target 4 units ahead, the arrow starts 1.592 units up (0.8 of
            // 1.99) and 0.5 units toward the target, and its motion is the unit direction.
            var toTargetVector = livingEntity.Position - Position;
            var motion = toTargetVector.normalized;
            var rotation = Quaternion.LookRotation(toTargetVector);
            var position = Position + Vector3.up * Height * 0.8f + toTargetVector.normalized * 0.5f;
            // Arrows from a skin 3 skeleton carry SlownesMetadata and all others carry 0; this
            // skeleton's Id is passed to the arrow factory.
            _entityPhysicsService.CreateSingleplayerArrow(SkinId == 3 ? SlownesMetadata : 0, EntityType.Arrow, position, motion, rotation.eulerAngles.x, rotation.eulerAngles.y, Id, false);
            SetAnimation(pMobAnimation.ATTACK);
        }

        public override float Height => 1.99F;
        public override float Width => 0.6F;
        public override bool IsAfraidOfSunlight => true;
        public override float MaxHealth => 20;
        public override bool IsAiEnabled => true;
        public override byte SkinCount => 5;
        public override EntityType EntityType => EntityType.Skeleton;

        public override void Initialize(long id, Vector3 position, float rotation, pMapEntityType mapEntityType, bool isSurvival)
        {
            base.Initialize(id, position, rotation, mapEntityType, isSurvival);
            MoveSpeed = 0.23f;
            PathNavigate.CanPassClosedWoodenDoors = true;
            // Only one biome entry, [15][15], is checked, and a null biome array skips the skin
            // change entirely.
            var biomes = Map.GetChunk(ChunkPosition).Biomes;
            if (biomes != null)
            {
                var mask = biomes[15][15];
                if (mask == 12 || mask == 13 || mask == 140)
                {
                    if (Map.CanBlockSeeTheSky(Position3I))
                        SkinId = (byte)(UnityEngine.Random.Range(0, 100) <= ChanceSpawnStraySkin ? StraySkinId : UnityEngine.Random.Range(0, 3));
                }
            }
        }

        protected override void InitCreativeAI()
        {
            Tasks.AddTask(0, _mobAiTaskFactory.CreateEntityAISwimming().Initialize(this));
            Tasks.AddTask(1, _mobAiTaskFactory.CreateEntityAIRestrictSun().Initialize(this));
            Tasks.AddTask(2, _mobAiTaskFactory.CreateEntityAIFleeSun().Initialize(this));
            Tasks.AddTask(6, _mobAiTaskFactory.CreateEntityAIWander().Initialize(this, 10));
            // WatchClosest here uses SurvivalSingleplayerPlayer, while the survival target tasks
            // use ISingleplayerPlayer.
            Tasks.AddTask(7, _mobAiTaskFactory.CreateEntityAIWatchClosest().Initialize(this, typeof(SurvivalSingleplayerPlayer), 8f));
            Tasks.AddTask(7, _mobAiTaskFactory.CreateEntityAILookIdle().Initialize(this));
        }

        protected override void InitSurvivalAI()
        {
            Tasks.AddTask(0, _mobAiTaskFactory.CreateEntityAISwimming().Initialize(this));
            Tasks.AddTask(1, _mobAiTaskFactory.CreateEntityAIRestrictSun().Initialize(this));
            Tasks.AddTask(2, _mobAiTaskFactory.CreateEntityAIFleeSun().Initialize(this));
            Tasks.AddTask(2, _mobAiTaskFactory.CreateEntityAIAvoidEntity().Initialize(this, typeof(IWolf), 6F));
            // Passes 20 and 16.0F to the arrow-attack task; the 16 matches the range of the
            // nearest-target tasks below.
            Tasks.AddTask(3, _mobAiTaskFactory.CreateEntityAIArrowAttack().Initialize(this, 20, 16.0F));
            Tasks.AddTask(6, _mobAiTaskFactory.CreateEntityAIWander().Initialize(this, 10));
            Tasks.AddTask(7, _mobAiTaskFactory.CreateEntityAIWatchClosest().Initialize(this, typeof(SurvivalSingleplayerPlayer), 8f));
            Tasks.AddTask(7, _mobAiTaskFactory.CreateEntityAILookIdle().Initialize(this));
            TargetTasks.AddTask(1, _mobAiTaskFactory.CreateEntityAIHurtByTarget().Initialize(this, false));
            TargetTasks.AddTask(2, _mobAiTaskFactory.CreateEntityAINearestAttackableTarget().Initialize(this, typeof(ISingleplayerPlayer), 16f, 0, true));
            TargetTasks.AddTask(2, _mobAiTaskFactory.CreateEntityAINearestAttackableTarget().Initialize(this, typeof(IIronGolem), 16f, 0, true));
        }

        /// <summary>
        /// Two drops have a chance of 100 and three have a chance of 5; the lists are built once
        /// for the type.
        /// </summary>
        private static readonly List<Drop> DropCache = new List<Drop> { new Drop(new ItemKey(352), 100, 0, 2), new Drop(new ItemKey(262), 100, 0, 2), new Drop(new ItemKey(348), 5, 3), new Drop(new ItemKey(369), 5, 1), new Drop(new ItemKey(372), 5, 1) };
        private static readonly List<Drop> RareDropsChache = new List<Drop> { new Drop(new ItemKey(265)), new Drop(new ItemKey(391)), new Drop(new ItemKey(392)), new Drop(new ItemKey(370)), new Drop(new ItemKey(378)), new Drop(new ItemKey(349)), new Drop(new ItemKey(349, 1)), new Drop(new ItemKey(349, 2)), new Drop(new ItemKey(349, 3)) };
    }
}
