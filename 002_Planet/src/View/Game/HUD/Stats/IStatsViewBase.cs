/*
 * Base contract for HUD stat views: a current integer value, the first sprite and widget, and
 * setters for value and scale.
 */
using Zenjector.Interface;
using UnityEngine;
using System;

namespace Planet.View.Game.HUD.Stats
{
   public interface IStatsViewBase : IView
   {
      int CurrentValue { get; }
      UISprite FirstSprite { get; }
      UIWidget Widget { get; }
      void SetScale(Int32 freeSize);
      void SetValue(Int32 val);
   }
}
