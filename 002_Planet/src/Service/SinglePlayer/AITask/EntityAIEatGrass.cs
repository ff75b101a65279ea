/*
 * Grazing task: at random moments, when block id 31 is at the mob's position or block id 2 is
 * below it, the mob stops, plays the eating animation for 40 updates and gains the EatGrassBonus
 * near the end. It ends early if navigation gets a path again.
 */
using protocol;
using Planet.Model.Entity;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Tools;
using Planet.Tools.Map;
using Planet.Model.Singleplayer.Entity;

using MathU = UnityEngine.MathU;
using System;

namespace Planet.Service.Singleplayer.AITask
{
    public class EntityAIEatGrass : EntityAIBase, IEntityAIEatGrass
    {
        int _eatGrassTick;
        ILivingEntity _livingEntity;

        public EntityAIEatGrass() : base()
        {
            MutexBits = 7;
        }

        public override bool ContinueExecuting()
        {
            // Ends when the 40-update count runs out or navigation holds a path again.
            return this._eatGrassTick > 0 && Mob.PathNavigate.NoPath();
        }

        public override IEntityAIBase Initialize(IMob mob)
        {
            _livingEntity = mob;
            return base.Initialize(mob);
        }

        public override void ResetTask()
        {
            this.Mob.SetAnimation(pMobAnimation.NO_ANIMATION);
            base.ResetTask();
            SLogger.Log(SLogger.LogComponents.Mobs, () => { return "stop ai grass task : " + Mob.EntityType; });
            Mob.Stop();
        }

        public override bool ShouldExecute()
        {
            // Integer Random.Range excludes the maximum, so a child passes with chance 1 in 50 and
            // an adult 1 in 500 per check.
            if (UnityEngine.Random.Range(0, (Mob.IsChild ? 50 : 500)) != 0) return false;
            BlockData blockData = Mob.Map.GetBlockData(Vector3i.Unity2MapPosition(Mob.Position));
            BlockData blockData2 = Mob.Map.GetBlockData(Vector3i.Unity2MapPosition(Mob.Position) + Vector3i.Down);
            return blockData.Id == 31 || blockData2.Id == 2;
        }

        public override void StartExecuting()
        {
            this._eatGrassTick = 40;
            SLogger.Log(SLogger.LogComponents.Mobs, () => { return "start ai grass task : " + Mob.EntityType; });
            Mob.PathNavigate.ClearPathEntity();
            Mob.SetAnimation(pMobAnimation.EATING);
        }

        public override void UpdateTask()
        {
            // Clamped at zero so updates after the count ends cannot make it negative.
            _eatGrassTick = MathU.Max(0, _eatGrassTick - 1);
            // The blocks are checked again at 4, 36 updates in, since they may have changed since
            // ShouldExecute.
            if (this._eatGrassTick == 4)
            {
                var blockData = this.Mob.Map.GetBlockData(this.Mob.Position3I);
                if (blockData.Id == 31)
                {
                    _livingEntity.EatGrassBonus();
                }
                else
                {
                    blockData = this.Mob.Map.GetBlockData(this.Mob.Position3I + Vector3i.Down);
                    if (blockData.Id == 2)
                    {
                        _livingEntity.EatGrassBonus();
                    }
                }
            }
        }
    }
}
