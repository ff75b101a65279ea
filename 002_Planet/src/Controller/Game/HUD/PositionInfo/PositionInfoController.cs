/*
 * Thin controller that passes position, direction, colour and privilege updates straight to the
 * position info view. Its constructor is protected, so it is used through derived controllers such
 * as the creative one.
 */
using Planet.Enums;
using Planet.Tools.Map;
using Planet.View.Game.HUD.Position;
using UnityEngine;

namespace Planet.Controller.Game.HUD.PositionInfo
{
    public class PositionInfoController : WidgetController, IPositionInfoController
    {
        private readonly IPositionInfoView _view;

        protected PositionInfoController(IPositionInfoView view) : base(view)
        {
            _view = view;
        }

        public void EnablePrivilegeLabel(bool isPrivilege)
        {
            _view.EnablePrivilegeLabel(isPrivilege);
        }

        public void SetOffset(int offset)
        {
            // Only positive offsets gain one before they reach the view: 3 becomes 4, while 0 and
            // -2 pass unchanged.
            if (offset > 0)
            {
                offset++;
            }
            _view.SetOffset(offset);
        }
        
        public void Update(CardinalDirections direction, Vector2i chunkPosition)
        {
            _view.Update(direction, chunkPosition);
        }

        public void UpdateHudColors(Color hudColor)
        {
            _view.UpdateHudColors(hudColor);
        }

        public void UpdateLocalAndWorldPosition(Vector3i localPosition, Vector3i worldPosition)
        {
            _view.UpdateLocalAndWorldPosition(localPosition, worldPosition);
        }
    }
}
