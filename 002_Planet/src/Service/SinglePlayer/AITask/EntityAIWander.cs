/*
 * Now and then sends a mob to a random nearby spot, and keeps the task running until the navigator
 * reports no path.
 */
using Planet.Model.Singleplayer.Entity;
using Planet.Tools;
using UnityEngine;

namespace Planet.Service.Singleplayer.AITask
{
    public class EntityAIWander : EntityAIBase, IEntityAIWander
    {
        private readonly IRandomPositionGenerator _randomPositionGenerator;
        private IAgeableEntity _ageableEntity;
        private int _chance;
        private Vector3 _position;

        public EntityAIWander(IRandomPositionGenerator randomPositionGenerator)
        {
            _randomPositionGenerator = randomPositionGenerator;
            // Bit 1 is shared with Tempt (3) and GhastAIRandomFly (1), but not with WatchClosest
            // (2).
            MutexBits = 1;
        }

        public override bool ContinueExecuting()
        {
            return !Mob.PathNavigate.NoPath();
        }

        public override bool ShouldExecute()
        {
            // Ageable mobs with a GrowingAge above 100 never wander. Non-ageable mobs skip this
            // check because the field is null.
            if (_ageableEntity != null && _ageableEntity.Age.GrowingAge > 100)
            {
                return false;
            }
            // Unity's integer Random.Range excludes the upper bound, so with the default chance of
            // 120 a call succeeds 1 time in 120.
            if (Random.Range(0, _chance) != 0)
            {
                return false;
            }
            Vector3? vector = _randomPositionGenerator.FindRandomTarget(Mob, 10, 7, false);
            if (vector == null)
            {
                return false;
            }
            _position = vector.Value;
            return true;
        }

        public override void StartExecuting()
        {
            SLogger.Log(SLogger.LogComponents.Mobs, () => "Start EntityAIWander: " + Mob.Id);
            Mob.PathNavigate.TryMoveToXYZ(_position.x, _position.y, _position.z, ((ILivingEntity) Mob).Speed, false,
                false);
        }

        public IEntityAIBase Initialize(IMob mob, int chance = 120)
        {
            _chance = chance;
            _ageableEntity = mob as IAgeableEntity;
            return base.Initialize(mob);
        }
    }
}
