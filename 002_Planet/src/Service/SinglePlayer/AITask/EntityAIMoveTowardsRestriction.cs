/*
 * Walks a mob back toward its home position when it is outside its home distance. ShouldExecute
 * asks the random position generator for a target toward home, using arguments 16 and 7, and
 * stores the coordinates. StartExecuting paths there at the speed given to Initialize. The task
 * lasts while navigation has a path.
 */
using Planet.Model.Singleplayer.Entity;
using Planet.Tools;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Service.Singleplayer.AITask
{
    public class EntityAIMoveTowardsRestriction :
        // Container
        EntityAIBase, IEntityAIMoveTowardsRestriction
    {
        // Dependencies
        private readonly IRandomPositionGenerator _randomPositionGenerator;

        // Data
        private float _movementSpeed;
        private float _movePosX;
        private float _movePosY;
        private float _movePosZ;

        public EntityAIMoveTowardsRestriction(IRandomPositionGenerator randomPositionGenerator)
        {
            _randomPositionGenerator = randomPositionGenerator;
            MutexBits = 1;
        }


        public override bool ContinueExecuting()
        {
            return !Mob.PathNavigate.NoPath();
        }

        public override bool ShouldExecute()
        {
            if (Mob.IsWithinHomeDistance(Mob.Position3I)) return false;

            Vector3i holdPosition = Mob.HomePosition.Value;
            Vector3? vec3 = _randomPositionGenerator.FindRandomTargetBlockTowards(Mob, 16, 7, (Vector3) holdPosition, false);
            // No candidate means no move on this check; the next ShouldExecute call tries again.
            if (!vec3.HasValue) return false;

            _movePosX = vec3.Value.x;
            _movePosY = vec3.Value.y;
            _movePosZ = vec3.Value.z;

            return true;
        }

        public override void StartExecuting()
        {
            Mob.PathNavigate.TryMoveToXYZ(_movePosX, _movePosY, _movePosZ, _movementSpeed, false, false);
        }

        public IEntityAIBase Initialize(IMob mob, float speed)
        {
            _movementSpeed = speed;
            return base.Initialize(mob);
        }
    }
}
