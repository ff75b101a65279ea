/*
 * Animating stats view adding a SetValue overload with a highlight flag and an optional poisoned
 * flag that defaults to false.
 */
using System;
using Zenjector.Interface;
using UnityEngine;

namespace Planet.View.Game.HUD.Stats
{
   public interface IPoisonableStatsBase : IAnimatingStatsBase
   {
      void SetValue(Int32 val, Boolean highLighted, Boolean isPoisoned = false);
   }
}
