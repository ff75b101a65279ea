/*
 * Melee chase task. ShouldExecute accepts a living attack target, optionally only of one exact
 * runtime type, and computes a path to it that StartExecuting hands to the navigator. UpdateTask
 * then re-paths at random intervals and strikes once three conditions hold: the mob's box, grown
 * by its attack radius, overlaps the target's; the target is visible; and the 20-update cooldown
 * has run out. ContinueExecuting keeps going either while the target stays within home distance or
 * only while a path remains.
 */
using System;
using Planet.Model.Singleplayer.Entity;
using Planet.Service.Path;
using Planet.Tools;
using Planet.Tools.Extensions;
using UnityEngine;

namespace Planet.Service.Singleplayer.AITask
{
    public class EntityAIAttackOnCollide : EntityAIBase, IEntityAIAttackOnCollide
    {
        #region Fields

        private int _attackTick;
        private int _changePathCounter;
        private IPathEntity _entityPathEntity;
        private ILivingEntity _entityTarget;
        /// <summary>
        /// When true, the task continues by home distance instead of needing a live path.
        /// </summary>
        private bool _findIfCantSeen;
        /// <summary>
        /// Null accepts any target; otherwise the target's exact runtime type must match, so
        /// subclasses are rejected.
        /// </summary>
        private Type _typeTarget;
        #endregion

        #region Constructors and Destructors

        public EntityAIAttackOnCollide()
        {
            MutexBits = 3;
        }

        #endregion

        #region Public Methods and Operators

        public IEntityAIBase Initialize(IMob mob, Type type, bool findIfCantSeen)
        {
            _typeTarget = type;
            return Initialize(mob, findIfCantSeen);
        }

        public IEntityAIBase Initialize(IMob mob, bool findIfCantSeen)
        {
            _attackTick = 0;
            _findIfCantSeen = findIfCantSeen;
            return Initialize(mob);
        }

        public override bool ContinueExecuting()
        {
            if (Mob.AttackTarget != null && _entityTarget != null && _entityTarget.IsAlive)
            {
                return _findIfCantSeen
                    ? Mob.IsWithinHomeDistance(_entityTarget.Position3I)
                    : !Mob.PathNavigate.NoPath();
            }
            return false;
        }

        public override void ResetTask()
        {
            _entityTarget = null;
            base.ResetTask();
        }

        public override bool ShouldExecute()
        {
            var entityTarget = Mob.AttackTarget;
            if (entityTarget == null || !entityTarget.IsAlive || (_typeTarget != null && _typeTarget != entityTarget.GetType()))
            {
                return false;
            }
            _entityTarget = entityTarget;
            _entityPathEntity = Mob.PathNavigate.GetPathToEntityLiving(_entityTarget);
            // Returns false when no path to the target is found, so an unreachable target never
            // starts the task.
            return _entityPathEntity != null;
        }

        public override void StartExecuting()
        {
            SLogger.Log(SLogger.LogComponents.Mobs, () => "Start EntityAIAttackOnCollide: " + Mob.Id + " pos: " + Mob.AttackTarget.Position, isLogToConsole: false);
            Mob.PathNavigate.SetPath(_entityPathEntity, Mob.Speed, false);
            _changePathCounter = 0;
        }

        public override void UpdateTask()
        {
            if (_entityTarget == null)
            {
                return;
            }
            // Repaths every 4-10 updates; Range(0, 7) for ints never returns 7.
            if (--_changePathCounter <= 0)
            {
                _changePathCounter = 4 + UnityEngine.Random.Range(0, 7);
                Mob.PathNavigate.TryMoveToEntityLiving(_entityTarget, Mob.Speed);
            }
            // Attack cooldown, clamped so it never drops below zero.
            _attackTick = Mathf.Max(_attackTick - 1, 0);

            // Bounds is a struct, so expanding this copy leaves the mob's own box unchanged.
            Bounds bounds = Mob.BoundingBox;
            bounds.Expand(Mob.AttackRadius);
            if (bounds.Overlaps(_entityTarget.BoundingBox) && Mob.EntitySenses.CanSee(_entityTarget, true) && _attackTick <= 0 && _entityTarget.IsAlive)
            {
                // Twenty updates must pass before the next hit.
                _attackTick = 20;
                Mob.AttackEntityAsMob(_entityTarget);
            }
        }

        #endregion
    }
}
