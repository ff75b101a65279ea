/*
 * Defines a fire-immune aggressive mob that attacks with fireballs. Fire damage is dropped before
 * it reaches base damage handling, and its item drops come from two static lists. The creative and
 * survival Init methods fill the task lists. Only the survival set adds the fireball attack and
 * target selection; creative mode just wanders, watches creative players and idles.
 * AttackEntityWithRangedAttack aims at the target, spawns a fireball through the physics service
 * and plays the attack animation.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Singleplayer;
using Planet.Service.Singleplayer.AITask;
using Planet.Service.Singleplayer.Components;
using Planet.Service.Singleplayer.Physics;
using Planet.Service.Tools;
using protocol;
using UnityEngine;
using IMap = Planet.Model.Map.IMap;

namespace Planet.Model.Singleplayer.Entity.Mobs
{
    public class Blaze : AggresiveMob, IBlaze, IRangedAttackMob
    {
        private readonly IEntityPhysicsService _entityPhysicsService;
        private readonly IMobAITaskFactory _mobAiTaskFactory;

        protected override int BaseAttackDamage => 6;

        /// <summary>
        /// Each Drop takes an item key and, where given, a float and a count. The lists are static,
        /// so every Blaze shares the same instances.
        /// </summary>
        private static readonly List<Drop> DropCache = new List<Drop>
        {
            new Drop(new ItemKey(348), 5f, 3),
            new Drop(new ItemKey(369), 5f, 1),
            new Drop(new ItemKey(372), 5f, 1)
        };

        /// <summary>
        /// Entries here pass only an item key, and some share an id while differing in the key's
        /// second argument.
        /// </summary>
        private static readonly List<Drop> RareDropCache = new List<Drop>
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

        protected override List<Drop> Drops
        {
            get { return DropCache; }
        }

        protected override List<Drop> RareDrops
        {
            get { return RareDropCache; }
        }

        public Blaze(IMap map, IToolsService toolsService, IMobAITaskFactory mobAiTaskFactory, ILivingEntityCompositor compositor,
            IEntityPhysicsService entityPhysicsService) : base(map, toolsService, mobAiTaskFactory, compositor)
        {
            _mobAiTaskFactory = mobAiTaskFactory;
            _entityPhysicsService = entityPhysicsService;
        }

        public override bool IsImmuneToFire => true;

        public override float Height => 1.8f;

        public override float Width => 0.6f;

        public override float MaxHealth => 9;

        public override bool IsAiEnabled => true;

        public override EntityType EntityType => EntityType.Blaze;

        public void SetOnFire(bool onFire)
        {
        }

        public void AttackEntityWithRangedAttack(ISingleplayerEntity livingEntity)
        {
            // The horizontal offset to the target is jittered by up to 10% on x and z. For
            // example, a target 10 units away on x gives an x between 9 and 11. The vertical
            // offset is replaced by the difference between the two bounding-box centres, so the
            // shot aims at the target's middle rather than its feet.
            Vector3 result = livingEntity.Position - Position;
            result.x *= UnityEngine.Random.Range(0.9f, 1.1f);
            result.y = livingEntity.BoundingBox.center.y - BoundingBox.center.y;
            result.z *= UnityEngine.Random.Range(0.9f, 1.1f);
            Quaternion quaternion = Quaternion.LookRotation(result);
            Vector3 forward = quaternion * Vector3.forward;
            // The fireball starts at 0.8 of the Blaze's height above its position, which is 1.44
            // for a height of 1.8, and half a unit along the aim. Id is passed so the projectile
            // records this Blaze as its shooter.
            Vector3 position = Position + Vector3.up * Height * 0.8f + result.normalized * 0.5f;
            _entityPhysicsService.CreateThrowingEntity(EntityType.Fireball, position, forward,
                quaternion.eulerAngles.y, quaternion.eulerAngles.x, Id, false);
            SetAnimation(pMobAnimation.ATTACK);
        }

        /// <summary>
        /// Any FIRE damage is ignored completely. Every other type goes through normal damage
        /// handling.
        /// </summary>
        public override void DamageEntity(float damage, pDamageType type, ISingleplayerEntity source = null)
        {
            if (type != pDamageType.FIRE)
            {
                base.DamageEntity(damage, type, source);
            }
        }

        public override int GetMaxRequiredSpawnLight()
        {
            return 11;
        }

        protected override void InitCreativeAI()
        {
            // The first AddTask argument is a task number. Several tasks can share one, as
            // watch-closest and look-idle both use 8.
            Tasks.AddTask(5, _mobAiTaskFactory.CreateEntityAIMoveTowardsRestriction().Initialize(this));
            Tasks.AddTask(7, _mobAiTaskFactory.CreateEntityAIWander().Initialize(this));
            Tasks.AddTask(8, _mobAiTaskFactory.CreateEntityAIWatchClosest().Initialize(this, typeof(CreativeSingleplayerPlayer), 8f));
            Tasks.AddTask(8, _mobAiTaskFactory.CreateEntityAILookIdle().Initialize(this));
        }

        protected override void InitSurvivalAI()
        {
            // Survival adds the fireball attack at 4, ahead of the movement and idle tasks that
            // creative mode also gets.
            Tasks.AddTask(4, _mobAiTaskFactory.CreateBlazeAIFireballAttack().Initialize(this));
            Tasks.AddTask(5, _mobAiTaskFactory.CreateEntityAIMoveTowardsRestriction().Initialize(this));
            Tasks.AddTask(7, _mobAiTaskFactory.CreateEntityAIWander().Initialize(this));
            Tasks.AddTask(8,
                _mobAiTaskFactory.CreateEntityAIWatchClosest().Initialize(this, typeof(SurvivalSingleplayerPlayer), 8f));
            Tasks.AddTask(8, _mobAiTaskFactory.CreateEntityAILookIdle().Initialize(this));
            // Target selection first retaliates against whoever hurt the Blaze. It then looks for
            // the nearest player within 16 units.
            TargetTasks.AddTask(1, _mobAiTaskFactory.CreateEntityAIHurtByTarget().Initialize(this));
            TargetTasks.AddTask(2,
                _mobAiTaskFactory.CreateEntityAINearestAttackableTarget().Initialize(this, typeof(ISingleplayerPlayer),
                    16f, 0, true));
        }
    }
}
