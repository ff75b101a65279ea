/*
 * Status effect that reacts to eating an item given by id and metadata.
 */
using Zenjector.Interface;

namespace Planet.Model.Singleplayer.StatusEffects
{
    public interface IEatStatusEffect : IStatusEffect
    {
        void Eat(int id, int metadata);
    }
}
