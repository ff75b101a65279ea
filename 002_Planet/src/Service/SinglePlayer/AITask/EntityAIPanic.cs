/*
 * Makes a mob flee after being hurt or touching a cactus. ShouldExecute finds a free spot away
 * from the attacker, or from the cactus when there is no attacker, and builds a path to it.
 * StartExecuting runs that path with a speed bonus for 100 ticks, and UpdateTask picks a new spot
 * whenever the path runs out. The bonus added in StartExecuting is removed in ResetTask, so the
 * two must stay paired.
 */
using Planet.Model.Singleplayer.Entity;
using Planet.Service.Path;
using Planet.Tools;
using protocol;
using UnityEngine;

namespace Planet.Service.Singleplayer.AITask
{
    public class EntityAIPanic : EntityAIBase, IEntityAIPanic
    {
        private readonly IRandomPositionGenerator _randomPositionGenerator;
        private int _panicTimer;
        private IPathEntity _pathEntity;

        public EntityAIPanic(IRandomPositionGenerator randomPositionGenerator)
        {
            _randomPositionGenerator = randomPositionGenerator;
            MutexBits = 1;
        }

        public override bool ContinueExecuting()
        {
            return _panicTimer > 0;
        }

        public override void ResetTask()
        {
            Mob.SpeedModifier.Minus(1);
            base.ResetTask();

            _pathEntity = null;
            Mob.SetAnimation(pMobAnimation.NO_ANIMATION);
        }

        public override bool ShouldExecute()
        {
            if (Mob.RevengeTarget == null && !Mob.CactusCollision.IsTouchCactus) return false;

            // The attacker's position takes priority over the cactus position when both are
            // present.
            Vector3 target = Mob.RevengeTarget != null ? Mob.RevengeTarget.Position : Mob.CactusCollision.CactusPosition;
            Vector3? freeLocation = _randomPositionGenerator.FindRandomTargetBlockAwayFrom(Mob, 9, 4, target, true);
            
            if (!freeLocation.HasValue) return false;
            
            // x and z are floored so negative coordinates land in the containing block; for
            // example, -0.5 becomes -1.
            _pathEntity = Mob.PathNavigate.GetPathToXYZ(
                MathU.FloorToInt(freeLocation.Value.x),
                (int) freeLocation.Value.y,
                MathU.FloorToInt(freeLocation.Value.z));

            return true;
        }

        public override void StartExecuting()
        {
            _panicTimer = 100;
            Mob.SpeedModifier.Plus(1);
            Mob.PathNavigate.SetPath(_pathEntity, Mob.Speed);
            Mob.SetAnimation(pMobAnimation.RUNNING);
        }

        public override void UpdateTask()
        {
            _panicTimer--;

            // While a path is still being followed, only the timer runs. A new flee point is
            // looked for once navigation reports no path.
            if (!Mob.PathNavigate.NoPath()) return;

            Vector3 target = Mob.RevengeTarget != null ? Mob.RevengeTarget.Position : Mob.CactusCollision.CactusPosition;
            Vector3? freeLocation =  _randomPositionGenerator.FindRandomTargetBlockAwayFrom(Mob, 9, 4, target, true);
            
            if (!freeLocation.HasValue) return;

            Mob.PathNavigate.TryMoveToXYZ(freeLocation.Value.x, freeLocation.Value.y, freeLocation.Value.z, Mob.Speed);
        }
    }
}
