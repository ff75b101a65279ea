/*
 * Status effect entry that adds a width and a call to start blinking.
 */
using Planet.View.Game.Shared;
using Zenjector.Interface;

namespace Planet.View.Shared.StatusEffectItem
{
    public interface IStatusEffectItem : IStatusEffectItemBase, IRuntimeInstantiatedItem
    {
        int Width { get; }

        void StartBlinking();
    }
}
