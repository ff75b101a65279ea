/*
 * Widget contract fed a CardinalDirections value and a chunk position through Update. It also
 * receives local and world positions, a HUD color, an offset and a privilege flag.
 */
using Planet.Enums;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Controller.Game.HUD.PositionInfo
{
    public interface IPositionInfoController : IWidgetController
    {
        void EnablePrivilegeLabel(bool isPrivilege);
        void SetOffset(int offset);
        void Update(CardinalDirections direction, Vector2i chunkPosition);
        void UpdateHudColors(Color hudColor);
        void UpdateLocalAndWorldPosition(Vector3i localPosition, Vector3i worldPosition);
    }
}
