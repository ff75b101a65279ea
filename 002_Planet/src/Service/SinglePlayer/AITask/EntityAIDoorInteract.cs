using System;
using Planet.Model.Map.Block;
using Planet.Model.Map.Block.Data;
using Planet.Tools;
using UnityEngine;

namespace Planet.Service.Singleplayer.AITask
{
    /// <summary>
    /// Starts when the mob bumps into something while a wooden door lies on the next steps of its
    /// path, and runs until the mob has walked past that door.
    /// </summary>
    public class EntityAIDoorInteract : EntityAIBase, IEntityAIDoorInteract
    {
        protected int EntityPosX;
        protected int EntityPosY;
        protected int EntityPosZ;
        protected DoorBlock TargetDoor;

        private bool _hasStoppedDoorInteraction;
        private float _entityPositionX;
        private float _entityPositionZ;

        public override bool ContinueExecuting()
        {
            return !_hasStoppedDoorInteraction;
        }

        public override bool ShouldExecute()
        {
            if (!Mob.IsCollidedHorizontally)
                return false;

            var pathNavigate = Mob.PathNavigate;
            var path = pathNavigate.CurrentPath;
            if (path == null || path.IsFinished || !pathNavigate.CanPassClosedWoodenDoors)
                return false;

            // Only the current and the next path point are looked at, and only within 1.5 blocks
            // (2.25 squared) of the mob.
            for (var i = 0; i < Math.Min(path.CurrentPathIndex + 2, path.PathLength); ++i)
            {
                var point = path.GetPathPointFromIndex(i);
                EntityPosX = point.X;
                EntityPosY = point.Y;
                EntityPosZ = point.Z;

                if (Mob.GetDistanceSqr(EntityPosX, Mob.Position.y, EntityPosZ) <= 2.25f)
                {
                    TargetDoor = FindUsableDoor(EntityPosX, EntityPosY, EntityPosZ);
                    if (TargetDoor != null)
                        return true;
                }
            }

            // Otherwise the door may stand in the mob's own cell.
            EntityPosX = MathU.FloorToInt(Mob.Position.x);
            EntityPosY = MathU.FloorToInt(Mob.Position.y);
            EntityPosZ = MathU.FloorToInt(Mob.Position.z);
            TargetDoor = FindUsableDoor(EntityPosX, EntityPosY, EntityPosZ);
            return TargetDoor != null;
        }

        public override void StartExecuting()
        {
            _hasStoppedDoorInteraction = false;
            _entityPositionX = EntityPosX + 0.5f - Mob.Position.x;
            _entityPositionZ = EntityPosZ + 0.5f - Mob.Position.z;
        }

        public override void UpdateTask()
        {
            var dx = EntityPosX + 0.5f - Mob.Position.x;
            var dz = EntityPosZ + 0.5f - Mob.Position.z;
            // The direction to the door turning by more than 90 degrees from the one at the start
            // means the mob has passed it.
            if (_entityPositionX * dx + _entityPositionZ * dz < 0f)
                _hasStoppedDoorInteraction = true;
        }

        private DoorBlock FindUsableDoor(int x, int y, int z)
        {
            var block = Mob.Map.GetBlock(x, y, z);
            return block != null && block.Id == (int)BlockId.WoodenDoor ? block as DoorBlock : null;
        }
    }
}
