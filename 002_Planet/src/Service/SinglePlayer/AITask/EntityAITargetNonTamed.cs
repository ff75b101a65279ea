/*
 * Nearest-attackable targeting for tameable mobs. It stays off once the mob is tamed, and it also
 * filters the candidate through a predicate supplied by the caller.
 */
using System;
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Collision;
using Planet.Service.Singleplayer.Physics;

namespace Planet.Service.Singleplayer.AITask
{
    public class EntityAITargetNonTamed : EntityAINearestAttackableTarget, IEntityAITargetNonTamed
    {
        private Func<ILivingEntity, bool> _checkEntityTypePredicate;
        private ITameableEntity _tameableEntity;

        public EntityAITargetNonTamed(ISingleplayerPlayerHolder entityplayer, IEntityPhysicsService entityPhysicsService,
            ISingleplayerCollisionEntityService collisionEntityService) : base(entityplayer, entityPhysicsService,
                collisionEntityService)
        {
        }

        public override bool ShouldExecute()
        {
            // Order matters here. The predicate runs only after the tame check and the inherited
            // check both pass, and it sees TargetEntity as it stands after them.
            return !_tameableEntity.Tame.IsTamed && base.ShouldExecute() &&
                   _checkEntityTypePredicate.Invoke(TargetEntity);
        }

        public IEntityAIBase Initialize(Func<ILivingEntity, bool> checkEntityTypePredicate, IMob mob, Type targetType,
            float distance, bool shouldCheckSight)
        {
            // ShouldExecute reads this field without a null check, so the mob must implement
            // ITameableEntity. The chance argument passed on is always 0.
            _tameableEntity = mob as ITameableEntity;
            _checkEntityTypePredicate = checkEntityTypePredicate;
            return base.Initialize(mob, targetType, distance, 0, shouldCheckSight);
        }
    }
}
