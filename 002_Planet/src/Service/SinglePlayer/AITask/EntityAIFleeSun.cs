/*
 * Sun-avoidance task: during the day, a burning mob under open sky picks a random nearby block
 * hidden from the sky and paths there with one extra unit of speed. While it runs, a missing path
 * or a path ending under open sky triggers a new shelter pick and path. The speed bonus added in
 * StartExecuting is removed in ResetTask, so the two must stay paired.
 */
using protocol;
using Planet.Model.Entity;
using Planet.Model.Map;
using Planet.Service.Tools;
using Planet.Tools;
using Planet.Tools.Map;
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Entity.Mobs;

using System;
using UnityEngine;

namespace Planet.Service.Singleplayer.AITask
{
    public class EntityAIFleeSun : EntityAIBase, IEntityAIFleeSun
    {
        readonly IToolsService _toolsService;

        float _shelterX;
        float _shelterY;
        float _shelterZ;

        public EntityAIFleeSun(IToolsService toolsService)
            : base()
        {
            _toolsService = toolsService;
            MutexBits = 1;
        }

        public override bool ContinueExecuting()
        {
            return !Mob.PathNavigate.NoPath();
        }

        public override void ResetTask()
        {
            base.ResetTask();
            Mob.SpeedModifier.Minus(1f);
        }

        public override bool ShouldExecute()
        {
            if (!_toolsService.TimeController.IsDay)
            {
                return false;
            }

            if (!Mob.Burning.IsBurning)
            {
                return false;
            }

            var pos = Vector3i.Unity2MapPosition(Mob.Position);
            if (!Mob.Map.CanBlockSeeTheSky(pos))
            {
                return false;
            }

            var shelter = FindPossibleShelter();
            // Vector3i.Zero is read as no shelter found.
            if (shelter == Vector3i.Zero)
            {
                return false;
            }
            _shelterX = shelter.X;
            _shelterY = shelter.Y;
            _shelterZ = shelter.Z;
            return true;
        }

        public override void StartExecuting()
        {
            SLogger.Log(SLogger.LogComponents.Mobs, () => { return "Start EntityAiFleeSun: " + Mob.Id + " pos: " + new Vector3(_shelterX, _shelterY, _shelterZ); });
            Mob.SpeedModifier.Plus(1f);
            Mob.PathNavigate.TryMoveToXYZ(_shelterX, _shelterY, _shelterZ, Mob.Speed, true, false);
        }

        public override void UpdateTask()
        {
            // Re-pick when the path is gone or its final point can still see the sky.
            if (Mob.PathNavigate.CurrentPath == null || Mob.Map.CanBlockSeeTheSky((Vector3i)Mob.PathNavigate.CurrentPath.FinalPathPoint.PointVec))
            {
                var vector3i = FindPossibleShelter();
                _shelterX = vector3i.X;
                _shelterY = vector3i.Y;
                _shelterZ = vector3i.Z;
                Mob.PathNavigate.TryMoveToXYZ(_shelterX, _shelterY, _shelterZ, Mob.Speed, true, true);
            }
        }

        private Vector3i FindPossibleShelter()
        {
            int stepDistance = 1;
            // The search widens by one block each step, up to 10.
            while (stepDistance <= 10)
            {
                // Integer Random.Range excludes its maximum: at step 3 the X and Z offsets span -3
                // to 2, and the Y offset always spans -3 to 2.
                var possibleX = Mob.Position3I.X + UnityEngine.Random.Range(-stepDistance, stepDistance);
                var possibleY = Mob.Position3I.Y + UnityEngine.Random.Range(0, 6) - 3;
                var possibleZ = Mob.Position3I.Z + UnityEngine.Random.Range(-stepDistance, stepDistance);

                // A candidate is accepted when it is hidden from the sky and has negative path
                // weight; at step 10 the candidate is returned whatever it is.
                if ((!Mob.Map.CanBlockSeeTheSky(possibleX, possibleY, possibleZ) &&
                    Mob.GetBlockPathWeight(possibleX, possibleY, possibleZ) < 0f) || stepDistance == 10)
                {
                    return new Vector3i(possibleX, possibleY, possibleZ);
                }
                ++stepDistance;
            }
            return Vector3i.Zero;
        }
    }
}
