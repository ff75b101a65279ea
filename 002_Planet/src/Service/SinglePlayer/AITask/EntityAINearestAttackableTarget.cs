/*
 * Chooses an attack target for a mob. An optional roll of 1 in _targetChance runs first. For the
 * player target type, only the single player's squared distance is checked against
 * TargetDistanceSqr. For any other type, a box around the mob is searched for entities of that
 * type, the player included, and the first entity that passes the optional exclusion predicate and
 * the base suitability check is taken. StartExecuting writes the choice to Mob.AttackTarget before
 * the base start runs.
 */
using System;
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Collision;
using Planet.Service.Singleplayer.Physics;
using Planet.Tools;
using UnityEngine;

namespace Planet.Service.Singleplayer.AITask
{
    public class EntityAINearestAttackableTarget : EntityAITarget, IEntityAINearestAttackableTarget
    {
        // Dependencies
        private readonly IEntityPhysicsService _entityPhysicsService;
        private readonly ISingleplayerCollisionEntityService _collisionEntityService;

        /// <summary>
        /// The player, read once from the holder at construction.
        /// </summary>
        protected readonly ISingleplayerPlayer EntityPlayer;
        /// <summary>
        /// Optional filter: an entity for which it returns true is skipped, not chosen.
        /// </summary>
        private Func<IMob, bool> _checkEntityTypePredicate;
        private int _targetChance;
        private Type _targetType;
        protected ILivingEntity TargetEntity;

        public EntityAINearestAttackableTarget(
            ISingleplayerPlayerHolder singleplayerPlayerHolder,
            IEntityPhysicsService entityPhysicsService,
            ISingleplayerCollisionEntityService collisionEntityService)
        {
            _entityPhysicsService = entityPhysicsService;
            _collisionEntityService = collisionEntityService;
            EntityPlayer = singleplayerPlayerHolder.Player;
            MutexBits = 1;
        }

        public override bool ShouldExecute()
        {
            // A chance of 0 or less disables the roll; a chance of 10 lets roughly one check in
            // ten go on.
            if (_targetChance > 0 && UnityEngine.Random.Range(0, _targetChance) != 0) return false;

            // Compares the Type object itself, so only a type passed as exactly
            // ISingleplayerPlayer takes this branch, and that branch does not call
            // IsSuitableTarget.
            if (_targetType == typeof(ISingleplayerPlayer))
            {
                if (Mob.GetDistanceSqrToEntity(EntityPlayer) < TargetDistanceSqr)
                {
                    TargetEntity = EntityPlayer;
                    return true;
                }
            }
            else
            {
                var searchBox = Mob.BoundingBox;
                // Adds TargetDistance * 2 to the box's x and z size and 8 to its y size.
                searchBox.Expand(new Vector3(TargetDistance * 2f, 8f, TargetDistance * 2f));

                var entities = _collisionEntityService.GetEntitiesWithinAABBAddingPlayer(_targetType,
                    searchBox,
                    _entityPhysicsService.EntityChunkList);
                for (var i = 0; i < entities.Count; i++)
                {
                    var mobEntity = entities[i] as IMob;


                    // Check the delegate function predicate
                    if (_checkEntityTypePredicate != null && _checkEntityTypePredicate(mobEntity)) continue;

                    if (IsSuitableTarget(mobEntity, false))
                    {
                        TargetEntity = mobEntity;
                        return true;
                    }
                }
            }

            return false;
        }

        public override void StartExecuting()
        {
            SLogger.Log(SLogger.LogComponents.Mobs, () => $"Start EntityAINearestAttackableTarget: {Mob.Id}");
            Mob.AttackTarget = TargetEntity;
            base.StartExecuting();
        }

        public virtual IEntityAIBase Initialize(IMob mob, Type type,
            float distance, int chance, bool shouldCheckSight)
        {
            _targetType = type;
            // TargetDistance is set here and is also passed on to the base Initialize.
            TargetDistance = distance;
            _targetChance = chance;

            return Initialize(mob, distance, shouldCheckSight);
        }

        /// <summary>
        /// Same as the overload above, plus a predicate that excludes the entities it matches.
        /// </summary>
        public virtual IEntityAIBase Initialize(IMob mob, Type type,
            float distance, int chance,
            bool shouldCheckSight, Func<IMob, bool> checkEntityTypePredicate)
        {
            _targetType = type;
            TargetDistance = distance;
            _targetChance = chance;
            _checkEntityTypePredicate = checkEntityTypePredicate;

            return Initialize(mob, distance, shouldCheckSight);
        }
    }
}
