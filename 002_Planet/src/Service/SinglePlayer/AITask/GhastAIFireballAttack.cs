/*
 * Fires a ghast's ranged attack at its target while the target is within 64 units and passes the
 * full ray sight check. The counter climbs once per visible update and fires at 20, then drops to
 * -40, so each later shot needs 60 visible updates.
 */
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Entity.Mobs;
using UnityEngine;

namespace Planet.Service.Singleplayer.AITask
{
    public class GhastAIFireballAttack : EntityAIBase, IGhastAIFireballAttack
    {
        private int _attackTimer;
        private IGhast _ghast;

        /// <summary>
        /// Casts the mob to IGhast, so the mob must implement that interface.
        /// </summary>
        public override IEntityAIBase Initialize(IMob mob)
        {
            _ghast = (IGhast) mob;
            return base.Initialize(mob);
        }

        public override bool ShouldExecute()
        {
            return ((ILivingEntity) Mob).AttackTarget != null;
        }

        public override void StartExecuting()
        {
            _attackTimer = 0;
        }

        public override void UpdateTask()
        {
            ILivingEntity attackTarget = ((ILivingEntity) Mob).AttackTarget;
            var sqrDistance = 64*64;
            if (((ISingleplayerEntity) attackTarget).GetDistanceSqrToEntity(Mob) < sqrDistance &&
                Mob.EntitySenses.CanSee(attackTarget, true))
            {
                _attackTimer++;
                if (_attackTimer == 20)
                {
                    _ghast.AttackEntityWithRangedAttack(attackTarget);
                    _attackTimer = -40;
                }
            }
            else if (_attackTimer > 0)
            {
                _attackTimer--;
            }
        }
    }
}
