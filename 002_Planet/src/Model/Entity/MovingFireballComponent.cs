/*
 * A projectile whose launch velocity doubles as its constant acceleration, so it speeds up along
 * its firing line instead of falling under gravity. It also records whether it stopped against a
 * block rather than an entity.
 */
using Planet.Model.Map;
using Planet.Service.Collision;
using Planet.Service.Network;
using Planet.Service.Singleplayer.Physics;
using Planet.Service.Survival;
using Planet.Service.Tools;
using UnityEngine;

namespace Planet.Model.Entity
{
    public class MovingFireballComponent : MovingProjectileEntityComponent, IMovingFireballComponent
    {
        public MovingFireballComponent(
            IEntityPhysicsService entityPhysicsService, 
            IProcessEventService processEventService, 
            IEntityInteractionService entityInteractionService, 
            IMap map,
            ISingleplayerCollisionEntityService collisionEntityService,
            IToolsService toolsService)
                : base(
                    entityPhysicsService, 
                    processEventService, 
                    entityInteractionService, 
                    map, 
                    collisionEntityService, 
                    toolsService)
        {
        }

        public bool IsStuckInBlock { get; private set; }

        /// <summary>
        /// base.Shoot sets InitVelocity to velocity times the max velocity; using it as
        /// Acceleration makes the base path P0 + V·t + V·t²/2, so at tick 2 the position is P0 +
        /// 4V.
        /// </summary>
        public override void Shoot(Vector3 velocity)
        {
            base.Shoot(velocity);
            Acceleration = InitVelocity;
        }

        protected override bool CheckIfStuck(Vector3? hitPoint, bool isHitEntity)
        {
            // Rewritten on every check, so a miss clears it.
            IsStuckInBlock = hitPoint.HasValue && !isHitEntity;
            return base.CheckIfStuck(hitPoint, isHitEntity);
        }
    }
}
