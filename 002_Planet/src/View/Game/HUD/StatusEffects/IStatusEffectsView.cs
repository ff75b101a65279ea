/*
 * Widget view exposing the transform that holds status effect items, typed as the concrete
 * UnityTransform.
 */
using Zenjector.Impl;
using Zenjector.Interface;

namespace Planet.View.Game.HUD.StatusEffects
{
   public interface IStatusEffectsView : IWidgetView
   {
      UnityTransform ItemsTransform { get; }
   }
}
