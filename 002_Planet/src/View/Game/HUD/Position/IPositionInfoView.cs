/*
 * Contract for the HUD position info widget. It receives the cardinal direction and chunk
 * position, local and world positions, HUD colors, a pixel offset and a privilege label toggle.
 */
using System;
using Planet.Enums;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.View.Game.HUD.Position
{
   public interface IPositionInfoView : IWidgetView
   {
      void EnablePrivilegeLabel(Boolean isPrivilege);
      void SetOffset(Int32 pixels);
      void Update(CardinalDirections direction, Vector2i chunkPosition);
      void UpdateHudColors(Color hudColor);
      void UpdateLocalAndWorldPosition(Vector3i localPosition, Vector3i worldPosition);
   }
}
