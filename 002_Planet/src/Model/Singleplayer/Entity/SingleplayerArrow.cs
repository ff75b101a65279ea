/*
 * Moves an arrow projectile through its movement component until it sticks, then destroys it after
 * it has been stuck for StuckTicks updates. A Metadata value, saved in NBT, picks a status effect
 * applied when the arrow hits a living entity. Damage depends on whether a player shot it and how
 * fast it flies.
 */
using System.Collections.Generic;
using LibNbt.Tags;
using Planet.Controller.Environment;
using Planet.Enums;
using Planet.Model.Entity;
using Planet.Model.Map;
using Planet.Model.Singleplayer.StatusEffects;
using Planet.Service.Singleplayer.Physics;
using Planet.Service.Tools;
using protocol;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Planet.Model.Singleplayer.Entity
{
    public class SingleplayerArrow : SingleplayerProjectileEntity, ISingleplayerArrow
    {
        private readonly IStatusEffectService _statusEffectService;

        private const int StuckTicks = 500;
        /// <summary>
        /// Counts only while the arrow is stuck. It is never reset or saved.
        /// </summary>
        private int _stuckTicks;

        protected override float MaxVelocity { get { return 3.0f; } }

        public SingleplayerArrow(IMap map, IToolsService toolsService, IMovingProjectileEntityComponent movingProjectileEntityComponent, IEntityPhysicsService entityPhysicsService,
                                 IStatusEffectService statusEffectService)
            : base(map, toolsService, movingProjectileEntityComponent, entityPhysicsService)
        {
            _statusEffectService = statusEffectService;
        }

        /// <summary>
        /// A 0.01 by 0.01 box keeps the arrow's collision almost point-sized.
        /// </summary>
        public override float Height
        {
            get { return 0.01f; }
        }

        public override float Width
        {
            get { return 0.01f; }
        }

        public int Metadata { get; private set; }
        public override EntityType EntityType { get { return EntityType.Arrow; } }

        public void Initialize(int metadata, long id, Vector3 position, float yaw, float pich, pMapEntityType mapEntityType, IEnvironmentController environmentController, bool isStuck = false)
        {
            // The base Initialize runs first, then Metadata is set, so the arrow has its position
            // and stuck state before the effect value.
            Initialize(id, position, yaw, pich, mapEntityType, environmentController, isStuck);

            Metadata = metadata;
        }

        public override void LoadEntity(NbtCompound entityTag)
        {
            base.LoadEntity(entityTag);

            Metadata = entityTag.Get<NbtInt>("Metadata").Value;
        }

        public override void WriteEntity(NbtCompound nbtCompound)
        {
            base.WriteEntity(nbtCompound);

            nbtCompound.Tags.Add(new NbtInt("Metadata", Metadata));
        }

        protected override int GetDamage(ISingleplayerEntity target, bool playerShooting)
        {
            int damage = 1;

            if (playerShooting)
            {
                if (MovingProjectileEntityComponent.IsFast)
                {
                    // Random.Range with ints excludes 5, so a fast player arrow deals 10 with a
                    // 1-in-5 chance and 9 otherwise.
                    damage = Random.Range(0, 5) == 0 ? 10 : 9;
                }
                else if (MovingProjectileEntityComponent.CurrentVelocity.magnitude > 1.0f)
                {
                    // A player arrow that is not fast but moves faster than 1 deals 6, and a
                    // slower one keeps the base damage of 1. Arrows not shot by a player always
                    // deal 5.
                    damage = 6;
                }
            }
            else
            {
                damage = 5;
            }

            return damage;
        }

        protected override void MovingProjectileEntityComponentOnHitEntity(ISingleplayerEntity entity)
        {
            // A Metadata of 0 means no potion effect. A non-zero value applies the effect only
            // when the target is an ILivingEntity.
            if (Metadata != 0 && entity is ILivingEntity)
            {
                ILivingEntity livingEntity = (ILivingEntity) entity;
                // The effect type comes from the status effect service, using the InstantHealth
                // potion id, the arrow's Metadata and the target's IsReverse flag, and is passed
                // on as a single-entry list.
                livingEntity.ApplySplashStatusEffects(Metadata, 0.0f,
                                                      new List<pStatusEffectType>
                                                          {
                                                              _statusEffectService.GetEffectType((int) ebPotionId.InstantHealth,
                                                                                                 Metadata, livingEntity.StatusEffectsFactory.IsReverse)
                                                          });
            }

            // The base hit handling runs after the effect has been applied.
            base.MovingProjectileEntityComponentOnHitEntity(entity);
        }

        protected override void OnEntityUpdate()
        {
            if (MovingProjectileEntityComponent.IsStuck)
            {
                // The post-increment compares the old value, so destruction first happens on the
                // update where the counter reaches 500, one update after 500 stuck ticks.
                if (_stuckTicks++ >= StuckTicks)
                {
                    OnDestroy(long.MinValue);
                }
            }
            else
            {
                MovingProjectileEntityComponent.Move();
            }

            // The position check runs every update, whether the arrow is stuck or moving.
            CheckPositionChange();
        }
    }
}
