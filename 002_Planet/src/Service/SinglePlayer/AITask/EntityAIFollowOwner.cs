/*
 * Pet following task: a tamed entity that is not staying walks to its owner once the owner is at
 * least the minimum distance away, and keeps going while farther than the maximum. Every eleventh
 * update it re-paths, and if the owner is more than 12 blocks away it tries to place the pet on a
 * free spot beside the owner. Water avoidance is off while following and set back on at reset.
 */
using protocol;
using Planet.Model.Entity;
using Planet.Tools.Map;
using Planet.Model.Singleplayer.Entity;

using MathU = UnityEngine.MathU;

namespace Planet.Service.Singleplayer.AITask
{
    public class EntityAIFollowOwner : EntityAIBase, IEntityAIFollowOwner
    {
        float _maxDistSqr;
        float _minDistSqr;

        ITameableEntity _tameableEntity;
        int _ticks;

        public override bool ContinueExecuting()
        {
            // Strict > on the maximum here against >= on the minimum in ShouldExecute: the task
            // starts at the minimum range and stops once inside the maximum.
            return _tameableEntity.Tame.IsTamed &&
                !_tameableEntity.IsStaying &&
                _tameableEntity.Tame.MobOwner.GetDistanceSqrToEntity(_tameableEntity) > this._maxDistSqr;
        }

        public override void ResetTask()
        {
            base.ResetTask();
            _tameableEntity.PathNavigate.AvoidsWater = true;
        }

        public override bool ShouldExecute()
        {
            return _tameableEntity.Tame.IsTamed &&
                !_tameableEntity.IsStaying &&
                _tameableEntity.Tame.MobOwner.GetDistanceSqrToEntity(_tameableEntity) >= _minDistSqr;
        }

        public override void StartExecuting()
        {
            base.StartExecuting();
            _ticks = 0;
            _tameableEntity.PathNavigate.AvoidsWater = false;
        }

        public override void UpdateTask()
        {
            // From 0 the first update re-paths at once; after that _ticks runs 10 down to 0, so
            // re-pathing happens every 11 updates.
            if (_ticks-- <= 0)
            {
                _ticks = 10;
                _tameableEntity.PathNavigate.TryMoveToEntityLiving(this._tameableEntity.Tame.MobOwner, this._tameableEntity.Speed);
                if (_tameableEntity.GetDistanceSqrToEntity(_tameableEntity.Tame.MobOwner) > 144f)
                {
                    var num = _tameableEntity.Tame.MobOwner.Position3I.X - 2;
                    var num2 = _tameableEntity.Tame.MobOwner.Position3I.Z - 2;
                    // The level just below the owner's feet is where the pet's supporting block
                    // must be.
                    var num3 = MathU.FloorToInt(_tameableEntity.Tame.MobOwner.BoundingBox.min.y);
                    for (int i = 0; i <= 4; i++)
                    {
                        for (int j = 0; j <= 4; j++)
                        {
                            // Only the 16 outer cells of the 5x5 square around the owner pass,
                            // keeping the pet off the owner's own 3x3 area.
                            if (i < 1 || j < 1 || i > 3 || j > 3)
                            {
                                var pos = new Vector3i(num + i, num3 - 1, num2 + j);
                                // Needs a block with a non-zero id to stand on and non-opaque
                                // blocks in the two spaces above it.
                                if (_tameableEntity.Map.GetBlockData(pos).Id != 0)
                                {
                                    if (!_tameableEntity.Map.GetBlockData(pos + Vector3i.Up).IsOpaque)
                                    {
                                        if (!_tameableEntity.Map.GetBlockData(pos + Vector3i.Up + Vector3i.Up).IsOpaque)
                                        {
                                            _tameableEntity.SetPositionAndBounds(pos + Vector3i.Up);
                                            _tameableEntity.PathNavigate.ClearPathEntity();
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
               
            }
        }

        public IEntityAIBase Initialize(ITameableEntity entity, float minDist, float maxDist)
        {
            _minDistSqr = minDist * minDist;
            _maxDistSqr = maxDist * maxDist;
            _tameableEntity = entity;
            base.MutexBits = 3;
            return base.Initialize(entity);
        }

    }
}
