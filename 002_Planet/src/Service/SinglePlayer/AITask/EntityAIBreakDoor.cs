/*
 * Door-breaking task built on the door-interaction base: while the target door is closed, the mob
 * stays within two blocks and counts updates, breaking the door block on the 240th.
 */
using protocol;
using Planet.Model.Entity;
using Planet.Model.Map.Item;
using Planet.Service.Map;
using Planet.Tools.Map;
using Planet.Model.Singleplayer.Entity;

using System;

namespace Planet.Service.Singleplayer.AITask
{
    public class EntityAIBreakDoor : EntityAIDoorInteract, IEntityAIBreakDoor
    {
        readonly IBlocksProcessService _blockProcessService;
        int _breakingTime;

        public EntityAIBreakDoor(IBlocksProcessService blockProcessService)
            : base()
        {
            _blockProcessService = blockProcessService;
        }

        public override bool ContinueExecuting()
        {
            var sqr = Mob.GetDistanceSqr(this.EntityPosX, this.EntityPosY, this.EntityPosZ);
            // Squared distance under 4 means within 2 blocks; the task stops if the door opens,
            // the mob moves away or the 240-update limit passes.
            return (this._breakingTime <= 240 && !this.TargetDoor.IsDoorOpen(this.EntityPosX, this.EntityPosY, this.EntityPosZ) && sqr < 4.0f);
        }

        public override bool ShouldExecute()
        {
            return base.ShouldExecute() && !this.TargetDoor.IsDoorOpen(this.EntityPosX, this.EntityPosY, this.EntityPosZ);
        }

        public override void StartExecuting()
        {
            base.StartExecuting();
            // Restarting clears any earlier progress, so an interrupted break begins again at
            // zero.
            this._breakingTime = 0;
        }

        public override void UpdateTask()
        {
            base.UpdateTask();
            UnityEngine.Random.Range(0, 20);
            ++this._breakingTime;

            if (this._breakingTime == 240)
            {
                // The equality test makes the break happen once, on the update where the count
                // reaches exactly 240.
                this.TargetDoor.BreakBlock(_blockProcessService, new Vector3i(this.EntityPosX, this.EntityPosY, this.EntityPosZ), null, false);
            }
        }
    }
}
