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
    /// A zombie of the nether: fire does not hurt it, the sun does not burn it, and it leaves
    /// players alone until one hurts it; from then on it is angry and hunts players.
    /// </summary>
    public class ZombiePigman : Zombie, IZombiePigman
    {
        public ZombiePigman(IMap map, IToolsService toolsService, IMobAITaskFactory mobAiTaskFactory, ILivingEntityCompositor compositor)
            : base(map, toolsService, mobAiTaskFactory, compositor)
        {
        }

        public bool IsAngry { get; private set; }

        protected override bool CanDropHead => false;
        protected override List<Drop> Drops => PigmanDropCache;
        protected override List<Drop> RareDrops => PigmanRareDropsCache;
        protected override int BaseAttackDamage => 5;

        public override bool IsAfraidOfSunlight => false;
        public override bool IsImmuneToFire => true;
        public override EntityType EntityType => EntityType.ZombiePigman;

        public void BeAngry()
        {
            IsAngry = true;
        }

        /// <summary>
        /// Any hurt from another entity makes it angry and turns it on the attacker.
        /// </summary>
        public override void DamageEntity(float damage, pDamageType type, ISingleplayerEntity source = null)
        {
            var attacker = source as ILivingEntity;
            if (attacker != null)
            {
                BeAngry();
                AttackTarget = attacker;
            }
            base.DamageEntity(damage, type, source);
        }

        protected override void InitSurvivalAI()
        {
            Tasks.AddTask(0, MobAiTaskFactory.CreateEntityAISwimming().Initialize(this));
            Tasks.AddTask(2, MobAiTaskFactory.CreateEntityAIAttackOnCollide().Initialize(this));
            Tasks.AddTask(7, MobAiTaskFactory.CreateEntityAIWander().Initialize(this, 10));
            Tasks.AddTask(8, MobAiTaskFactory.CreateEntityAIWatchClosest().Initialize(this, typeof(SurvivalSingleplayerPlayer), 8f));
            Tasks.AddTask(8, MobAiTaskFactory.CreateEntityAILookIdle().Initialize(this));
            TargetTasks.AddTask(1, MobAiTaskFactory.CreateEntityAIHurtByTarget().Initialize(this, true));
        }

        /// <summary>
        /// Only an angry pigman goes after a target.
        /// </summary>
        public override bool CanAttackEntity(ILivingEntity entity)
        {
            return IsAngry && base.CanAttackEntity(entity);
        }

        private static readonly List<Drop> PigmanDropCache = new List<Drop> { new Drop(new ItemKey(367), 100, 0, 1), new Drop(new ItemKey(371), 100, 0, 1) };
        private static readonly List<Drop> PigmanRareDropsCache = new List<Drop> { new Drop(new ItemKey(266)) };
    }
}
