/*
 * A projectile that deals a fixed 5 damage and sets non-fire-immune living targets alight on hit.
 * It leaves fire where it lodges in a block and removes itself after a fixed number of updates.
 */
using Planet.Enums;
using Planet.Model.Entity;
using Planet.Service.Singleplayer;
using Planet.Service.Singleplayer.Physics;
using Planet.Service.Tools;
using protocol;

namespace Planet.Model.Singleplayer.Entity
{
    public class SingleplayerFireball : SingleplayerProjectileEntity, ISingleplayerFireball
    {
        /// <summary>
        /// Passed to SetBurningTime for each non-immune living entity this fireball hits.
        /// </summary>
        private const float BurningTime = 4F;
        private const int MaxTicksAlive = 600;

        private int _ticksAlive;

        public override EntityType EntityType => EntityType.Fireball;
        protected override float MaxVelocity => 0.1f;

        public SingleplayerFireball(Model.Map.IMap map, IToolsService toolsService, IMovingFireballComponent movingFireballComponent, IEntityPhysicsService entityPhysicsService) : base(map, toolsService, movingFireballComponent, entityPhysicsService)
        {
        }
        
        protected override int GetDamage(ISingleplayerEntity target, bool playerShooting)
        {
            return 5;
        }
        
        protected override void MovingProjectileEntityComponentOnHitEntity(ISingleplayerEntity entity)
        {
            // Burning is applied before the base handler runs, because the base handler damages
            // the target and then destroys this fireball.
            if (entity is ILivingEntity livingEntity && !livingEntity.IsImmuneToFire)
            {
                livingEntity.SetBurningTime(BurningTime);
                livingEntity.IsBurning = true;
            }
            base.MovingProjectileEntityComponentOnHitEntity(entity);
        }

        protected override void OnDestroy(long attackerId = long.MinValue)
        {
            // Fire is placed only when the movement component reports the fireball lodged in a
            // block. A destroy caused by hitting an entity leaves no fire. The cast holds because
            // the constructor only accepts an IMovingFireballComponent.
            if (((IMovingFireballComponent) MovingProjectileEntityComponent).IsStuckInBlock)
            {
                EntityPhysicsService.CreateFireAtPosition(Position3I);
            }

            base.OnDestroy(attackerId);
        }

        protected override void OnEntityUpdate()
        {
            // The increment happens after the comparison. Updates that see counts 0 through 600
            // run normally, and the 602nd update sees 601 and destroys the fireball without moving
            // it.
            if (_ticksAlive++ > MaxTicksAlive)
            {
                OnDestroy();
                return;
            }
            
            base.OnEntityUpdate();
        }
    }
}
