using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Singleplayer.AITask;
using Planet.Service.Singleplayer.Components;
using Planet.Service.Tools;
using protocol;
using UnityEngine;

namespace Planet.Model.Singleplayer.Entity.Mobs
{
    /// <summary>
    /// Walking undead that burns in sunlight, breaks wooden doors and attacks players and iron
    /// golems on contact.
    /// </summary>
    public class Zombie : AggresiveMob, IZombie
    {
        /// <summary>
        /// Metadata value of the head item this mob drops; it takes effect only because CanDropHead
        /// is true.
        /// </summary>
        private const int ZombieHeadMetadata = 2;

        /// <summary>
        /// Stored for InitCreativeAI and InitSurvivalAI, which build the task lists after
        /// construction.
        /// </summary>
        protected readonly IMobAITaskFactory MobAiTaskFactory;

        public Zombie(IMap map, IToolsService toolsService, IMobAITaskFactory mobAiTaskFactory, ILivingEntityCompositor compositor)
            : base(map, toolsService, mobAiTaskFactory, compositor)
        {
            MobAiTaskFactory = mobAiTaskFactory;
            // Healing hurts the undead and harming heals them.
            StatusEffectsFactory.SetReversal();
        }

        protected override bool CanDropHead => true;
        /// <summary>
        /// Static lists shared by every zombie, so callers must not modify them.
        /// </summary>
        protected override List<Drop> Drops => DropCache;
        protected override int HeadMetadata => ZombieHeadMetadata;
        protected override List<Drop> RareDrops => RareDropsCache;
        protected override int BaseAttackDamage => 3;

        public override float Height => 1.95F;
        public override float Width => 0.6F;
        public override bool IsAfraidOfSunlight => true;
        public override float MaxHealth => 20;
        public override bool IsAiEnabled => true;
        public override EntityType EntityType => EntityType.Zombie;

        public override void Initialize(long id, Vector3 position, float rotation, pMapEntityType mapEntityType, bool isSurvival)
        {
            base.Initialize(id, position, rotation, mapEntityType, isSurvival);
            // Set after base.Initialize so this speed replaces any value the base sets there.
            MoveSpeed = 0.23f;
            // Paths may run through closed wooden doors; only the survival AI adds the
            // door-breaking task at priority 1.
            PathNavigate.CanPassClosedWoodenDoors = true;
        }

        /// <summary>
        /// Creative AI has no attack or target tasks, so the zombie only swims, wanders and looks
        /// around and never goes after anyone.
        /// </summary>
        protected override void InitCreativeAI()
        {
            Tasks.AddTask(0, MobAiTaskFactory.CreateEntityAISwimming().Initialize(this));
            Tasks.AddTask(7, MobAiTaskFactory.CreateEntityAIWander().Initialize(this, 10));
            Tasks.AddTask(8, MobAiTaskFactory.CreateEntityAIWatchClosest().Initialize(this, typeof(SurvivalSingleplayerPlayer), 8f));
            Tasks.AddTask(8, MobAiTaskFactory.CreateEntityAILookIdle().Initialize(this));
        }

        /// <summary>
        /// Survival AI is the creative set plus door breaking, attack on contact and staying near
        /// its restriction. Players and iron golems share target priority 2, both searched within
        /// 16 blocks.
        /// </summary>
        protected override void InitSurvivalAI()
        {
            Tasks.AddTask(0, MobAiTaskFactory.CreateEntityAISwimming().Initialize(this));
            Tasks.AddTask(1, MobAiTaskFactory.CreateEntityAIBreakDoor().Initialize(this));
            Tasks.AddTask(2, MobAiTaskFactory.CreateEntityAIAttackOnCollide().Initialize(this));
            Tasks.AddTask(5, MobAiTaskFactory.CreateEntityAIMoveTowardsRestriction().Initialize(this));
            Tasks.AddTask(7, MobAiTaskFactory.CreateEntityAIWander().Initialize(this, 10));
            Tasks.AddTask(8, MobAiTaskFactory.CreateEntityAIWatchClosest().Initialize(this, typeof(SurvivalSingleplayerPlayer), 8f));
            Tasks.AddTask(8, MobAiTaskFactory.CreateEntityAILookIdle().Initialize(this));
            // Whoever hurt the zombie is targeted at priority 1, ahead of the nearest player or
            // golem.
            TargetTasks.AddTask(1, MobAiTaskFactory.CreateEntityAIHurtByTarget().Initialize(this, true));
            TargetTasks.AddTask(2, MobAiTaskFactory.CreateEntityAINearestAttackableTarget().Initialize(this, typeof(ISingleplayerPlayer), 16f, 0, true));
            TargetTasks.AddTask(2, MobAiTaskFactory.CreateEntityAINearestAttackableTarget().Initialize(this, typeof(IIronGolem), 16f, 0, true));
        }

        /// <summary>
        /// Shared by every zombie through Drops and RareDrops; changing an entry changes it for all
        /// of them.
        /// </summary>
        private static readonly List<Drop> DropCache = new List<Drop> { new Drop(new ItemKey(367), 100, 0, 2) };
        private static readonly List<Drop> RareDropsCache = new List<Drop> { new Drop(new ItemKey(265)), new Drop(new ItemKey(391)), new Drop(new ItemKey(392)) };
    }
}
