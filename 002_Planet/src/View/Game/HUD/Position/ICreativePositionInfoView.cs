/*
 * Extends the position info view with a position bar click event and a flag for whether the map is
 * supported.
 */
using System;
using Planet.Enums;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.View.Game.HUD.Position
{
   public interface ICreativePositionInfoView : IPositionInfoView
   {
      event Action PositionBarClicked;
      void SetMapSupportedState(Boolean isSupported);
   }
}
