using System;
using System.Collections.Generic;
using Planet.Enums.View;
using Planet.Tools.Map;

namespace Planet.Controller.Game.Windows.ListWindows.RentedChunksListWindow
{
    /// <summary>
    /// List of rented chunks, ordered from a reference point.
    /// </summary>
    public interface IRentedChunksListWindowController : IInteractableViewController
    {
        /// <summary>
        /// Closes with the action, the chunks, and int, long and string values whose meanings the
        /// sender sets.
        /// </summary>
        event Action<RentedChunksListWindowActionType, List<Vector2i>, int, long, string> Closed;

        void Show(Vector2i referencePoint);
    }
}
