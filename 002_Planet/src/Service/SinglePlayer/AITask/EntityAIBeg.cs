/*
 * Wolf begging task: it runs while the player is within the set distance of the wolf holding item
 * 352, for a random number of updates.
 */
using protocol;
using Planet.Model.Entity;
using Planet.Service.Map;
using Planet.Tools.Map;
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Entity.Mobs;
using Planet.Model.Singleplayer.Entity.Player;

using System;

namespace Planet.Service.Singleplayer.AITask
{
    public class EntityAIBeg : EntityAIBase, IEntityAIBeg
    {
        readonly ISingleplayerPlayerHolder _playerHolder;

        float _dist;
        int _ticks;
        IWolf _wolf;

        public EntityAIBeg(ISingleplayerPlayerHolder playerHolder) : base()
        {
            _playerHolder = playerHolder;
            MutexBits = 2;
        }

        public override bool ContinueExecuting()
        {
            // Besides the ShouldExecute check, the task ends once UpdateTask has pushed _ticks
            // below zero.
            return ShouldExecute() && !(_ticks < 0);
        }

        public override bool ShouldExecute()
        {
            var distanceSqr = _playerHolder.Player.GetDistanceSqrToEntity(_wolf);
            var itemStack = _playerHolder.Player.SingleplayerInventory.CurrentItem;
            return distanceSqr <= _dist * _dist && itemStack.Item.Id == 352; // Bone id.
        }

        public override void StartExecuting()
        {
            // Integer Random.Range excludes its upper bound, so the countdown is 40 to 79 updates.
            _ticks = UnityEngine.Random.Range(40, 80);
        }

        public override void UpdateTask()
        {
            _ticks--;
        }

        public IEntityAIBase Initialize(IMob mob, float dist)
        {
            // ShouldExecute reads _wolf and _dist, so this overload must be used; a mob that is
            // not an IWolf leaves _wolf null.
            _wolf = mob as IWolf;
            _dist = dist;
            return base.Initialize(mob); ;
        }
    }
}
