/*
 * Creeper fuse task: when the living attack target comes within squared distance 2, the creeper
 * stops moving and counts down 40 updates, switching to the attack animation at 25 and exploding
 * at 0. The explosion is applied to the creeper and also sent to the event service as a map
 * position split into chunk X/Z and local coordinates. A larger squared distance of 35 keeps the
 * fuse running once lit, so the target can back away a little without cancelling it.
 */
using protocol;
using Planet.Model.Entity;
using Planet.Model.Map;
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Entity.Mobs;
using Planet.Service.Network;
using Planet.Tools.Map;

namespace Planet.Service.Singleplayer.AITask
{
    public class EntityAICreeperExplosion : EntityAIBase, IEntityAICreeperExplosion
    {
        /// <summary>
        /// Both radii are compared against squared block distances, not plain distances.
        /// </summary>
        const int ResumeExplosionRadius = 35;
        const int StartExplosionRadius = 2;

        readonly IProcessEventService _processEventService;
        
        ICreeper _creeper;
        int _ticks;

        public EntityAICreeperExplosion(
            IProcessEventService processEventService)
            : base()
        {
            _processEventService = processEventService;
            MutexBits = 3;
        }

        public override bool ContinueExecuting()
        {
            ILivingEntity attackTarget = Mob.AttackTarget;
            // Ends the fuse if the target dies or moves past squared distance 35; the _ticks check
            // ends it once the countdown has passed zero.
            return attackTarget != null && attackTarget.IsAlive && 
                Vector3i.DistanceSquared(attackTarget.Position3I, Mob.Position3I) <= ResumeExplosionRadius 
                && !(this._ticks < 0);
        }

        public override IEntityAIBase Initialize(IMob mob)
        {
            this._creeper = mob as ICreeper;
            return base.Initialize(mob);
        }

        public override void ResetTask()
        {
            // Clears the attack animation in case the fuse is cut short after it was set.
            this.Mob.SetAnimation(pMobAnimation.NO_ANIMATION);
            base.ResetTask();
        }

        public override bool ShouldExecute()
        {
            ILivingEntity attackTarget = this.Mob.AttackTarget;
            return attackTarget != null && attackTarget.IsAlive && 
                !(Vector3i.DistanceSquared(attackTarget.Position3I, this.Mob.Position3I) > StartExplosionRadius);
        }

        public override void StartExecuting()
        {
            this.Mob.PathNavigate.ClearPathEntity();
            this.Mob.MoveHelper.Stop();
            this._ticks = 40;
        }

        public override void UpdateTask()
        {
            // From 40, the count reaches 25 on the 15th update and 0 on the 40th.
            --this._ticks;
            if (this._ticks == 0)
            {
                var chunkXZ = Chunk.ToChunkPosition(Mob.Position3I);
                var localPosition = Chunk.ToLocalPosition(Mob.Position3I);
                _creeper.Explode();
                _processEventService.ProcessExplosionEvent(new pExplosionEvent
                {
                    position = new pMapPosition
                    {
                        chunk_position = new pChunkPosition
                        {
                            x = chunkXZ.X,
                            z = chunkXZ.Z
                        },
                        x = localPosition.X,
                        y = localPosition.Y,
                        z = localPosition.Z
                    },
                });
            }
            else if (this._ticks == 25)
            {
                this.Mob.SetAnimation(pMobAnimation.ATTACK);
            }
        }
    }
}
