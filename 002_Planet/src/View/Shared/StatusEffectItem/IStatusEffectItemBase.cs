/*
 * Pooled status effect entry that Initialize binds to a StatusEffect model under a parent. Update
 * refreshes it, and it exposes its height.
 */
using Planet.Model.StatusEffects;
using Planet.Tools.Pool;
using Planet.View.Game.Shared;
using Zenjector.Interface;

namespace Planet.View.Shared.StatusEffectItem
{
    public interface IStatusEffectItemBase : IRuntimeInstantiatedItem, IPoolable
    {
        float Height { get; }
        StatusEffect Model { get; }

        void Initialize(ITransform parent, StatusEffect model);
        void Update(StatusEffect statusEffect);
    }
}
