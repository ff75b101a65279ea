/*
 * Models the creeper as an aggressive mob with a charged flag that scales its explosion and is
 * saved with the entity. Its drop tables are static lists shared by every creeper. Explode hands
 * the blast to the explosion service, then zeroes health and destroys the creeper. Two task sets
 * exist. The creative one only swims, idles, wanders and watches. The survival one adds the
 * explosion task, ocelot avoidance, melee pursuit and target selection.
 */
using System.Collections.Generic;
using LibNbt.Tags;
using Planet.Enums;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Singleplayer;
using Planet.Service.Singleplayer.AITask;
using Planet.Service.Singleplayer.Components;
using Planet.Service.Tools;
using protocol;
using UnityEngine;

namespace Planet.Model.Singleplayer.Entity.Mobs
{
    public class Creeper : AggresiveMob, ICreeper
    {
        /// <summary>
        /// One list shared by all creepers and returned as-is by Drops, so any change made to it
        /// affects every instance.
        /// </summary>
        private static readonly List<Drop> DropCache = new List<Drop> // cache static fields for extra performance
        {
            new Drop(new ItemKey(289), 100F, 0, 2),
            new Drop(new ItemKey(348), 5F, 0, 3),
            new Drop(new ItemKey(369), 5F, 0, 1),
            new Drop(new ItemKey(372), 5F, 0, 1)
        };

        /// <summary>
        /// Returned as-is by RareDrops, so the same sharing applies here.
        /// </summary>
        private static readonly List<Drop> RareDropsCache = new List<Drop> // cache static fields for extra performance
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

        private readonly IExplosionService _explosionService;
        private readonly IMobAITaskFactory _mobAiTaskFactory;

        public Creeper(Model.Map.IMap map, IToolsService toolsService, IMobAITaskFactory mobAiTaskFactory, IExplosionService explosionService, ILivingEntityCompositor compositor) : base(map, toolsService, mobAiTaskFactory, compositor)
        {
            _mobAiTaskFactory = mobAiTaskFactory;
            _explosionService = explosionService;
        }

        /// <summary>
        /// Only Charge sets it, and nothing in this class clears it.
        /// </summary>
        public bool IsCharged { get; private set; }

        public override float MaxHealth => 20;

        public override bool IsAiEnabled => true;

        public override byte SkinCount => 0x02;

        protected override bool CanDropHead => true;

        protected override List<Drop> Drops => DropCache;

        protected override int HeadMetadata => 4;

        protected override List<Drop> RareDrops => RareDropsCache;

        public override EntityType EntityType => EntityType.Creeper;

        public void Charge()
        {
            IsCharged = true;
        }

        /// <summary>
        /// Blast strength is 2.25 when charged and 1.25 otherwise. Health is set to 0 before
        /// OnDestroy, so the creeper is already dead when destruction runs.
        /// </summary>
        public void Explode()
        {
            _explosionService.DoExplosion(this, IsCharged ? 2.25f : 1.25f);
            Health = 0;
            OnDestroy();
        }

        public override void Initialize(long id, Vector3 position, float rotation, pMapEntityType mapEntityType, bool isSurvival)
        {
            base.Initialize(id, position, rotation, mapEntityType, isSurvival);
            MoveSpeed = 0.43F;
        }

        public override void LoadEntity(NbtCompound entityTag)
        {
            base.LoadEntity(entityTag);

            // Only a stored byte of exactly 1 charges the creeper. A 0 or any other value leaves
            // it uncharged.
            if (entityTag.Get<NbtByte>("IsCharged").Value == 1)
                Charge();
        }

        public override void WriteEntity(NbtCompound nbtCompound)
        {
            base.WriteEntity(nbtCompound);

            // Written as 1 or 0 to match the check in LoadEntity.
            nbtCompound.Tags.Add(new NbtByte("IsCharged", (byte)(IsCharged ? 1 : 0)));
        }

        /// <summary>
        /// Has no explosion, attack or targeting tasks, and WatchClosest looks only for
        /// SurvivalSingleplayerPlayer.
        /// </summary>
        protected override void InitCreativeAI()
        {
            Tasks.AddTask(0, _mobAiTaskFactory.CreateEntityAISwimming().Initialize(this));
            Tasks.AddTask(1, _mobAiTaskFactory.CreateEntityAILookIdle().Initialize(this));
            Tasks.AddTask(2, _mobAiTaskFactory.CreateEntityAIWander().Initialize(this, 10));
            Tasks.AddTask(3, _mobAiTaskFactory.CreateEntityAIWatchClosest().Initialize(this, typeof(SurvivalSingleplayerPlayer), 8f));
        }

        /// <summary>
        /// Priorities 4 and 5 are unused, and WatchClosest and LookIdle share 7. TargetTasks picks
        /// the nearest ISingleplayerPlayer, using the arguments 16, 0 and true, and adds
        /// HurtByTarget at priority 2.
        /// </summary>
        protected override void InitSurvivalAI()
        {
            Tasks.AddTask(0, _mobAiTaskFactory.CreateEntityAISwimming().Initialize(this));
            Tasks.AddTask(1, _mobAiTaskFactory.CreateEntityAICreeperExplosion().Initialize(this));
            Tasks.AddTask(2, _mobAiTaskFactory.CreateEntityAIAvoidEntity().Initialize(this, typeof(IOcelot), 6F));
            Tasks.AddTask(3, _mobAiTaskFactory.CreateEntityAIAttackOnCollide().Initialize(this, typeof(SurvivalSingleplayerPlayer), false));
            Tasks.AddTask(6, _mobAiTaskFactory.CreateEntityAIWander().Initialize(this, 10));
            Tasks.AddTask(7, _mobAiTaskFactory.CreateEntityAIWatchClosest().Initialize(this, typeof(SurvivalSingleplayerPlayer), 8f));
            Tasks.AddTask(7, _mobAiTaskFactory.CreateEntityAILookIdle().Initialize(this));

            TargetTasks.AddTask(1, _mobAiTaskFactory.CreateEntityAINearestAttackableTarget().Initialize(this, typeof(ISingleplayerPlayer), 16, 0, true));
            TargetTasks.AddTask(2, _mobAiTaskFactory.CreateEntityAIHurtByTarget().Initialize(this, false));
        }
    }
}
