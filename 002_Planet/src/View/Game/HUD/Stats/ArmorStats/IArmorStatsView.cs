/*
 * Armor stats view whose vertical offset is set from whether absorption is enabled.
 */
using System;

namespace Planet.View.Game.HUD.Stats.ArmorStats
{
   public interface IArmorStatsView : IStatsViewBase
   {
      void SetVerticalOffset(Boolean isAbsorptionEnabled);
   }
}
