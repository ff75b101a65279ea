/*
 * Releasable view updated from a StatusEffect instance.
 */
using Planet.Model.StatusEffects;
using Zenjector.Interface;

namespace Planet.View.Game.Survival
{
   public interface INauseaStatusEffectView : IReleasable
   {
      void Update(StatusEffect statusEffect);
   }
}
