/*
 * Finds a nearby block to walk to and follows the path there. ShouldExecute waits out a cooldown,
 * then scans positions in square rings of growing radius around the mob and asks ShouldMoveTo
 * about each one. The first match becomes PathEntity. StartExecuting sets a 100-call cooldown and
 * hands the path to navigation. UpdateTask clears the path when the mob is stuck, which ends the
 * task.
 */
using Planet.Model.Singleplayer.Entity;
using Planet.Service.Path;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Service.Singleplayer.AITask
{
    public class EntityAIMoveToBlock : EntityAIBase, IEntityAIMoveToBlock
    {
        private int _delay;
        private int _dist;
        private Vector3 _prevPosition;

        private float _prevRotation;
        private int _ticks;
        protected IPathEntity PathEntity;

        public override bool ContinueExecuting()
        {
            return !Mob.PathNavigate.NoPath();
        }

        public override void ResetTask()
        {
            base.ResetTask();
            PathEntity = null;
        }

        public override bool ShouldExecute()
        {
            // _delay drops by one on each ShouldExecute call, so after a run the next search waits
            // 100 calls.
            if (_delay > 0)
            {
                _delay--;
                return false;
            }

            int searchDist = _dist;
            {
                // The step 0, 1, -1, 2 alternates outward; with bound 1, yIndex takes 0, 1, -1, so
                // heights Y-1, Y, then Y-2 are tried.
                for (int yIndex = 0; yIndex <= 1; yIndex = yIndex > 0 ? -yIndex : 1 - yIndex)
                {
                    for (int originalZ = 0; originalZ < searchDist; originalZ++)
                    {
                        // Outer loop is the ring radius; x runs 0, 1, -1, and so on up to
                        // ±originalZ.
                        for (int x = 0;
                            x <= originalZ;
                            x = x > 0 ? -x : 1 - x)
                        {
                            // Inner columns try only z = ±originalZ, while the edge columns x =
                            // ±originalZ run z over the whole range, so each pass covers exactly
                            // one ring. Radius 1 gives (0,1), (0,-1), (1,0), (1,1), (1,-1),
                            // (-1,0), (-1,1), (-1,-1); radius 0 gives only the mob's column.
                            for (int z = x < originalZ && x > -originalZ ? originalZ : 0;
                                z <= originalZ;
                                z = z > 0 ? -z : 1 - z)
                            {
                                Vector3i position = Mob.Position3I + new Vector3i(x, yIndex - 1, z);
                                if (ShouldMoveTo(position))
                                {
                                    PathEntity = Mob.PathNavigate.GetPathToXYZ(position.X, position.Y, position.Z, true);
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        public override void StartExecuting()
        {
            _delay = 100;
            Mob.PathNavigate.SetPath(PathEntity, Mob.Speed, false);
            _prevPosition = new Vector3(Mob.BoundingBox.center.x,
                Mob.BoundingBox.min.y, Mob.BoundingBox.center.z);
        }

        public override void UpdateTask()
        {
            Vector3 position = new Vector3(Mob.BoundingBox.center.x,
                Mob.BoundingBox.min.y, Mob.BoundingBox.center.z);
            _ticks++;
            if (_ticks == 20)
            {
                _ticks = 0;
                // Every 20 updates, if the feet position moved less than 0.1 and the yaw changed
                // by less than 1, the mob counts as stuck; clearing the path makes
                // ContinueExecuting false.
                if (_prevPosition.EqualToWithPrecision(position, 0.1f) &&
                    Mathf.Abs(Mob.Rotation.y - _prevRotation) < 1f) Mob.PathNavigate.ClearPathEntity();
                _prevPosition = position;
                _prevRotation = Mob.Rotation.y;
            }
        }

        public virtual IEntityAIMoveToBlock Initialize(IMob mob, int distance)
        {
            base.Initialize(mob);
            _dist = distance;
            MutexBits = 5;
            return this;
        }

        protected virtual bool ShouldMoveTo(Vector3i position)
        {
            return true;
        }
    }
}
