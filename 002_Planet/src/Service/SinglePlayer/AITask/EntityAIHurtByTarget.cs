/*
 * Sets a mob's attack target to its revenge target, the entity that hurt it. ShouldExecute passes
 * the revenge target through the base suitability check. StartExecuting makes it the attack
 * target, remembers it in _entityPathNavigate and, when broadcasting is on, hands it to nearby
 * mobs of the same runtime type that have no target yet. The task keeps running only while the
 * revenge target is still the one it started with.
 */
using System.Collections.Generic;
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Collision;
using Planet.Service.Singleplayer.Physics;
using Planet.Tools;
using UnityEngine;

namespace Planet.Service.Singleplayer.AITask
{
    public class EntityAIHurtByTarget :
        // Container
        EntityAITarget, IEntityAIHurtByTarget
    {
        // Dependencies
        private readonly IEntityPhysicsService _entityPhysicsService;
        private readonly ISingleplayerCollisionEntityService _collisionEntityService;

        // Data
        private bool _broadcastTarget;
        /// <summary>
        /// Revenge target captured at start; ContinueExecuting compares against it, so a different
        /// attacker ends this run.
        /// </summary>
        private ISingleplayerEntity _entityPathNavigate;

        public EntityAIHurtByTarget(IEntityPhysicsService entityPhysicsService,
            ISingleplayerCollisionEntityService collisionEntityService)
        {
            _entityPhysicsService = entityPhysicsService;
            _collisionEntityService = collisionEntityService;

            MutexBits = 1;
        }

        public override bool ContinueExecuting()
        {
            return Mob.RevengeTarget != null &&
                   Mob.RevengeTarget == _entityPathNavigate &&
                   base.ContinueExecuting();
        }

        public override bool ShouldExecute()
        {
            return IsSuitableTarget(Mob.RevengeTarget, true);
        }

        public override void StartExecuting()
        {
            SLogger.Log(SLogger.LogComponents.Mobs, () => $"Start EntityAIHurtByTarget: {Mob.Id}");

            Mob.AttackTarget = Mob.RevengeTarget;
            _entityPathNavigate = Mob.RevengeTarget;
            if (_broadcastTarget)
            {
                Bounds entitySize = new Bounds();
                entitySize.SetMinMax(Mob.Position, Mob.Position + Vector3.one);
                // The box starts one block wide at the mob's position, then grows by
                // TargetDistance on each horizontal side and by 10 up and down; with the 16 from
                // Initialize it is 33 by 21 by 33.
                entitySize.Expand(new Vector3(TargetDistance, 10, TargetDistance) * 2f);

                // Get all nearby entities of that type (eg. zombiePigmans)
                List<Model.Entity.IEntity> nearbyEntities =
                    _collisionEntityService.GetEntitiesWithinAABB(Mob.GetType(), entitySize,
                        _entityPhysicsService.EntityChunkList);
                for (int i = 0; i < nearbyEntities.Count; i++)
                {
                    // Put revenge target as these entity's attack target
                    IMob nearbyEntity = (IMob) nearbyEntities[i];
                    // Skips the mob itself and any neighbour that already has a target, so fights
                    // already in progress are not redirected.
                    if (Mob != nearbyEntity && nearbyEntity.AttackTarget == null)
                    {
                        nearbyEntity.AttackTarget = Mob.RevengeTarget;
                    }
                }
            }


            base.StartExecuting();
        }

        public IEntityAIBase Initialize(IMob mob, bool broadcastTarget)
        {
            _broadcastTarget = broadcastTarget;
            // Uses a fixed 16-block target distance and passes false as the base's third argument.
            return Initialize(mob, 16f, false);
        }
    }
}
