/*
 * Common base for mob AI tasks: Initialize stores the mob that every other member reads, so it has
 * to run first, and ContinueExecuting by default just re-checks ShouldExecute.
 */
using Planet.Model.Entity;
using Planet.Model.Singleplayer.Entity;
using Planet.Tools;

namespace Planet.Service.Singleplayer.AITask
{
    public abstract class EntityAIBase : IEntityAIBase
    {
        protected IMob Mob;

        public virtual bool IsInterruptible { get { return true; } }

        public int MutexBits { get; set; }

        public virtual bool ContinueExecuting()
        {
            return this.ShouldExecute();
        }

        public virtual IEntityAIBase Initialize(IMob mob)
        {
            Mob = mob;
            return this;
        }

        public virtual void ResetTask()
        {
            SLogger.Log(SLogger.LogComponents.Mobs, () => { return "Reset " + this + " Mob.Id: " + Mob.Id; });
            // Every reset drops the current path, so a task that ends leaves the mob with nowhere
            // to walk.
            Mob.PathNavigate.ClearPathEntity();
        }

        public virtual void StartExecuting()
        {
        }

        public virtual void UpdateTask()
        {
        }

        public abstract bool ShouldExecute();
    }
}
