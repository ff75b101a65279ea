/*
 * Models the ghast, a flying mob that ignores fire damage and attacks with fireballs. Initialize
 * installs a ghast-specific move helper. The AI tasks fly it randomly and look around, and in
 * survival they also fire at the nearest player it targets. A fireball attack computes a spawn
 * point and facing toward the target, then asks the physics service to create the projectile with
 * this ghast's Id as owner.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Singleplayer;
using Planet.Service.Singleplayer.AITask;
using Planet.Service.Singleplayer.Components;
using Planet.Service.Singleplayer.Physics;
using Planet.Service.Tools;
using Planet.Tools.Extensions;
using protocol;
using UnityEngine;

namespace Planet.Model.Singleplayer.Entity.Mobs
{
    public class Ghast : EntityFlying, IGhast, IRangedAttackMob
    {
        private readonly IEntityPhysicsService _entityPhysicsService;
        private readonly IMobAITaskFactory _mobAiTaskFactory;

        /// <summary>
        /// Takes two IMobAITaskFactory arguments. The first goes to the base constructor; the
        /// second is kept and used to build every task here.
        /// </summary>
        public Ghast(Model.Map.IMap map, IToolsService toolsService, IMobAITaskFactory mobAiTaskFactory, ILivingEntityCompositor compositor, IEntityPhysicsService entityPhysicsService, IMobAITaskFactory mobAiTaskFactory1) : base(map, toolsService, mobAiTaskFactory, compositor)
        {
            _entityPhysicsService = entityPhysicsService;
            _mobAiTaskFactory = mobAiTaskFactory1;
        }

        public override float MaxHealth => 10;

        public override bool IsAiEnabled => true;

        public override bool IsImmuneToFire => true;

        /// <summary>
        /// A new list is built on every read.
        /// </summary>
        protected override List<Drop> Drops => new List<Drop> { new Drop(new ItemKey(289), 50F, 2), new Drop(new ItemKey(370), 50F, 1) };

        public override EntityType EntityType => EntityType.Ghast;

        public override void Initialize(long id, Vector3 position, float rotation, pMapEntityType mapEntityType, bool isSurvival)
        {
            base.Initialize(id, position, rotation, mapEntityType, isSurvival);
            // Assigned after base.Initialize, so this helper is the one left in place.
            MoveHelper = new MoveGhastHelper(this);
        }

        public void AttackEntityWithRangedAttack(ISingleplayerEntity livingEntity)
        {
            var relativePosition = livingEntity.Position - Position;
            var direction = relativePosition.normalized;

            var rotation = Quaternion.LookRotation(relativePosition);
            // The spawn point sits at 80 percent of Height and half a unit toward the target. With
            // a Height of 4, that is 3.2 units up.
            var eyePosition = Position + Vector3.up * Height * 0.8f + relativePosition.normalized * 0.5f;

            // Yaw and pitch are the y and x Euler angles of a rotation that looks at the target.
            _entityPhysicsService.CreateThrowingEntity(EntityType.GhastFireball, eyePosition, direction, rotation.eulerAngles.y, rotation.eulerAngles.x, Id);

            SetAnimation(pMobAnimation.ATTACK);
        }

        /// <summary>
        /// Fire damage is dropped entirely, and every other type goes to the base handler.
        /// </summary>
        public override void DamageEntity(float damage, pDamageType type, ISingleplayerEntity source = null)
        {
            if (type == pDamageType.FIRE)
                return;

            base.DamageEntity(damage, type, source);
        }

        protected override void InitCreativeAI()
        {
            Tasks.AddTask(5, _mobAiTaskFactory.CreateGhastAIRandomFly().Initialize(this));
            Tasks.AddTask(7, _mobAiTaskFactory.CreateGhastAILookAround().Initialize(this));
        }

        /// <summary>
        /// Unlike the creative list, adds the fireball attack task at priority 7 and a
        /// nearest-player target task using 16, 0 and true.
        /// </summary>
        protected override void InitSurvivalAI()
        {
            Tasks.AddTask(5, _mobAiTaskFactory.CreateGhastAIRandomFly().Initialize(this));
            Tasks.AddTask(7, _mobAiTaskFactory.CreateGhastAILookAround().Initialize(this));
            Tasks.AddTask(7, _mobAiTaskFactory.CreateGhastAIFireballAttack().Initialize(this));

            TargetTasks.AddTask(1, _mobAiTaskFactory.CreateEntityAINearestAttackableTarget().Initialize(this, typeof(ISingleplayerPlayer), 16, 0, true));
        }
    }
}
