/*
 * Sends a tamed ocelot to a block whose upper neighbour has id 54, 62 or 26 and keeps it sitting
 * there. StartExecuting stops its path, starts the sitting animation and sets the shared sit
 * task's flag. UpdateTask marks the ocelot as staying once its owner's squared distance is above
 * 144.
 */
using Planet.Model.Map.Block;
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Entity.Mobs;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Service.Singleplayer.AITask
{
    public class EntityAIOcelotSit : EntityAIMoveToBlock, IEntityAIOcelotSit
    {
        private IOcelot _ocelot;
        private int _ticks;

        public override bool ContinueExecuting()
        {
            // Because of short-circuiting, _ticks is only decremented once the base reports it is
            // done. The sit timer therefore starts at arrival; from 500 the task lasts 499 more
            // calls.
            return base.ContinueExecuting() || --_ticks > 0;
        }

        public override void ResetTask()
        {
            _ocelot.IsStaying = false;
            base.ResetTask();
        }

        public override bool ShouldExecute()
        {
            return _ocelot.Tame.IsTamed && !_ocelot.IsStaying && base.ShouldExecute();
        }

        public override void StartExecuting()
        {
            Mob.PathNavigate.ClearPathEntity();
            // Random.Range with ints excludes its upper bound, so the sit lasts 500 to 999 ticks.
            _ticks = Random.Range(500, 1000);
            Mob.SetAnimation(protocol.pMobAnimation.SITTING);
            _ocelot.AiSit.SetSit(true);
        }

        public override void UpdateTask()
        {
            base.UpdateTask();

            _ocelot.IsStaying = _ocelot.Tame.MobOwner.GetDistanceSqrToEntity(_ocelot) > 144;
        }

        public override IEntityAIMoveToBlock Initialize(IMob mob, int distance)
        {
            _ocelot = (IOcelot) mob;
            return base.Initialize(mob, distance);
        }

        protected override bool ShouldMoveTo(Vector3i position)
        {
            BlockData blockData = _ocelot.Map.GetBlockData(position + Vector3i.Up);
            return blockData.Id == 54 || blockData.Id == 62 || blockData.Id == 26;
        }
    }
}
