/*
 * Nearest-attackable targeting that runs only while the mob, which must be an IZombiePigman, is
 * angry; all other targeting behaviour is inherited.
 */
using System;
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Entity.Mobs;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Collision;
using Planet.Service.Singleplayer.Physics;
using protocol;
using UnityEngine;

namespace Planet.Service.Singleplayer.AITask
{
    public class EntityAITargetAggressor : EntityAINearestAttackableTarget, IEntityAITargetAggressor
    {
        private IZombiePigman _zombiePigman;

        public EntityAITargetAggressor(ISingleplayerPlayerHolder singleplayerPlayerHolder,
            IEntityPhysicsService entityPhysicsService, ISingleplayerCollisionEntityService collisionEntityService) :
            base(
                singleplayerPlayerHolder, entityPhysicsService, collisionEntityService)
        {
        }

        /// <summary>
        /// IsAngry is tested first, so the inherited target search is skipped entirely while the
        /// mob is calm.
        /// </summary>
        public override bool ShouldExecute()
        {
            return _zombiePigman.IsAngry && base.ShouldExecute();
        }

        public override IEntityAIBase Initialize(IMob mob, Type type, float distance, int chance, bool shouldCheckSight)
        {
            // A hard cast: Initialize throws InvalidCastException unless the mob implements
            // IZombiePigman, and ShouldExecute depends on this field being set.
            _zombiePigman = (IZombiePigman) mob;
            return base.Initialize(mob, type, distance, chance, shouldCheckSight);
        }
    }
}
