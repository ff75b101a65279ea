/*
 * Widget view exposing the transform that holds misc stat items.
 */
using Planet.View.Game.HUD;
using Zenjector.Impl;
using Zenjector.Interface;

namespace Planet.View.Game.MiscStats
{
   internal interface IMiscStatsView : IWidgetView
   {
      ITransform ItemsTransform { get; }
   }
}
