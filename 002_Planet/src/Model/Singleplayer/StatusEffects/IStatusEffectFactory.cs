/*
 * Releasable component that is a process factory of status effects and carries a reversal flag set
 * by SetReversal.
 */
using Planet.Service.Singleplayer.ActionProcessor;
using Planet.Service.Singleplayer.Components;
using Zenjector.Interface;

namespace Planet.Model.Singleplayer.StatusEffects
{
    public interface IStatusEffectFactory : IProcessFactory<IStatusEffect>, IReleasable, IComponent
    {
        bool IsReverse { get; }

        void SetReversal();
    }
}
