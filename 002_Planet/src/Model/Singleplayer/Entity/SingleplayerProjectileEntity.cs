/*
 * Base class for thrown and shot entities. A movement component does the flight and collision and
 * raises HitEntity back into this class, which damages the target and destroys the projectile.
 * Subclasses tune it through MaxVelocity, GetDamage and DamageType, and may extend OnDestroy and
 * the hit handler. A new projectile is started by Initialize and then Shoot; LoadEntity restores
 * one from NBT instead. Both paths initialise the component before it moves.
 */
using LibNbt.Tags;
using Planet.Controller.Environment;
using Planet.Model.Entity;
using Planet.Model.Map;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Singleplayer.Physics;
using Planet.Service.Tools;
using Planet.Tools.Extensions;
using protocol;
using UnityEngine;

namespace Planet.Model.Singleplayer.Entity
{
    public abstract class SingleplayerProjectileEntity : SingleplayerEntity, ISingleplayerProjectileEntity
    {
        protected readonly IEntityPhysicsService EntityPhysicsService;

        protected abstract float MaxVelocity { get; }

        /// <summary>
        /// Returns the component's current position, not a stored start point. Saving mid-flight
        /// therefore records where the projectile is now, and reloading resumes from there.
        /// </summary>
        public Vector3 InitPos => MovingProjectileEntityComponent.CurrentPos;
        
        public IMovingProjectileEntityComponent MovingProjectileEntityComponent { get; protected set; }
        public long SourceEntityId { get; set; }
        public Vector3 Velocity => MovingProjectileEntityComponent.CurrentVelocity;
        protected virtual pDamageType DamageType => pDamageType.SHOT;

        protected SingleplayerProjectileEntity(IMap map, IToolsService toolsService, IMovingProjectileEntityComponent movingProjectileEntityComponent, IEntityPhysicsService entityPhysicsService) : base(map, toolsService)
        {
            MovingProjectileEntityComponent = movingProjectileEntityComponent;
            EntityPhysicsService = entityPhysicsService;
            // Subscribed here and removed in OnDestroy, so the hit handler is attached for the
            // projectile's lifetime only.
            MovingProjectileEntityComponent.HitEntity += MovingProjectileEntityComponentOnHitEntity;
        }

        public override void LoadEntity(NbtCompound entityTag)
        {
            base.LoadEntity(entityTag);

            // Initialize runs before Shoot so the component already has its owner, speed cap and
            // stuck flag when it receives the saved position, velocity and elapsed ticks.
            MovingProjectileEntityComponent.Initialize(this, MaxVelocity,
                entityTag.Get<NbtByte>("IsStuck").Value == 1);
            MovingProjectileEntityComponent.Shoot(entityTag.Get<NbtList>("InitPos").ToVector3(),
                entityTag.Get<NbtList>("Velocity").ToVector3(), entityTag.Get<NbtFloat>("Ticks").Value);

            SetActive(true);
        }

        public override void WriteEntity(NbtCompound nbtCompound)
        {
            base.WriteEntity(nbtCompound);
            // These four keys are exactly the ones LoadEntity reads back. Renaming one on either
            // side breaks reloading of saved projectiles.
            nbtCompound.Tags.Add(new NbtList("Velocity", new[] { Velocity.x, Velocity.y, Velocity.z }.ToNbtList().Tags, NbtTagType.Float));
            nbtCompound.Tags.Add(new NbtList("InitPos", new[] { InitPos.x, InitPos.y, InitPos.z }.ToNbtList().Tags, NbtTagType.Float));
            nbtCompound.Tags.Add(new NbtByte("IsStuck", (byte) (MovingProjectileEntityComponent.IsStuck ? 1 : 0)));
            nbtCompound.Tags.Add(new NbtFloat("Ticks", MovingProjectileEntityComponent.TicksSinceShot));
        }

        public virtual void Initialize(long id, Vector3 position, float yaw, float pitch, pMapEntityType mapEntityType, IEnvironmentController environmentController, bool isStuck = false)
        {
            base.Initialize(id, position, 0, mapEntityType);
            MovingProjectileEntityComponent.Initialize(this, MaxVelocity, isStuck);

            // Rotation stores pitch in x and yaw in y, with z left at 0.
            Rotation = new Vector3(pitch, yaw, 0);
        }

        public void Shoot(Vector3 velocity)
        {
            MovingProjectileEntityComponent.Shoot(velocity);
        }

        protected virtual void MovingProjectileEntityComponentOnHitEntity(ISingleplayerEntity entity)
        {
            // The shooter is looked up by id at hit time. Whether it is a player is passed to
            // GetDamage so subclasses can vary damage for player shots.
            var damager = EntityPhysicsService.GetEntity(SourceEntityId);
            entity.DamageEntity(GetDamage(entity, damager is ISingleplayerPlayer), DamageType, damager);
            // A hit always ends the projectile here, after the damage is dealt.
            OnDestroy();
        }

        /// <summary>
        /// Defaults to 0 damage; subclasses that should hurt override it.
        /// </summary>
        protected virtual int GetDamage(ISingleplayerEntity target, bool playerShooting)
        {
            return 0;
        }

        protected override void OnDestroy(long attackerId = long.MinValue)
        {
            // Unhooking here pairs with the subscription in the constructor, and happens before
            // the base teardown.
            Enabled = false;
            MovingProjectileEntityComponent.HitEntity -= MovingProjectileEntityComponentOnHitEntity;
            
            base.OnDestroy(attackerId);
        }

        protected override void OnEntityUpdate()
        {
            // A stuck projectile is destroyed on its next update, without moving and without
            // running the base update.
            if (MovingProjectileEntityComponent.IsStuck)
            {
                OnDestroy();
                return;
            }

            MovingProjectileEntityComponent.Move();

            base.OnEntityUpdate();
        }
    }
}
