/*
 * A fishing hook projectile that steps its own velocity each tick with weakened gravity and drag,
 * never hits entities and sticks only to blocks.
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
    public class MovingFishingHookComponent : MovingProjectileEntityComponent, IMovingFishingHookComponent
    {
        private const float GravityScale = 0.2F;
        private const float LinearDrag = 0.08F;

        public MovingFishingHookComponent(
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

        protected override bool CanHitEntity
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Integrates per call instead of using the base closed-form path: velocity gains a fifth
        /// of Acceleration, then loses 8 percent. With the base gravity of -0.08 and Y velocity 0,
        /// Y becomes -0.016, then -0.01472, and that is added to the current position.
        /// </summary>
        protected override Vector3 CalculatePosition()
        {
            CurrentVelocity += Acceleration * GravityScale;
            CurrentVelocity *= 1.0F - LinearDrag;
            return CurrentPos + CurrentVelocity;
        }

        protected override bool CheckIfStuck(Vector3? hitPoint, bool isHitEntity)
        {
            // An entity hit does not make the hook stuck.
            return base.CheckIfStuck(hitPoint, isHitEntity) && !isHitEntity;
        }

        /// <summary>
        /// Ignores the rotation computed in Move and keeps the hook unrotated.
        /// </summary>
        protected override void SetRotation(Vector3 rotation)
        {
            ((IEntity)Owner).Rotation = Vector3.zero;
        }
    }
}
