/*
 * Abstract base that gives every hostile mob the HostileMobsAllowed state, which CanBeAttacked
 * checks against the chunk and player flags.
 */
using Planet.Enums;
using Planet.Model.Map;

namespace Planet.Model.Entity
{
    public abstract class HostileMob : MobEntity
    {
        public override AttackMobsAllowedState CurrentMobAllowedState => AttackMobsAllowedState.HostileMobsAllowed;

        protected HostileMob(IMap map) : base(map)
        {
        }
    }
}
