/*
 * Toolbox window listing status effects. It splits them into positive and negative item transforms
 * with their panel widths, and is updated from a list of StatusEffect.
 */
using System.Collections.Generic;
using Planet.Model.StatusEffects;
using Zenjector.Interface;

namespace Planet.View.Game.Toolbox.StatusEffectsWindow
{
   public interface IStatusEffectsWindowView : IToolboxViewBase
   {
      List<Components.IStatusEffectsListItem> Items { get; }
      ITransform NegativeItems { get; }
      float NegativePanelWidth { get; }
      ITransform PositiveItems { get; }
      float PositivePanelWidth { get; }
      void UpdateStatusEffects(List<StatusEffect> list);
   }
}
