/*
 * Spider contract, typed as a passive mob, that exposes a process factory of InfinityStatusEffect
 * instances.
 */
using Planet.Model.Singleplayer.StatusEffects;
using Planet.Service.Singleplayer.ActionProcessor;

namespace Planet.Model.Singleplayer.Entity.Mobs
{
    public interface ISpider : IPassiveMob
    {
        IProcessFactory<InfinityStatusEffect> InfinityStatusEffects { get; }
    }
}
