/*
 * Toolbox window contract that raises click and long-press events with the IToolButton involved,
 * plus calls to initialize the palette and reset the position.
 */
using System;
using Planet.View.Shared.ToolButton;
using Planet.Controller.Game.Toolbox.CraftWindow;

namespace Planet.Controller.Game.Toolbox.InventoryWindow
{
    public interface IInventoryWindowController : IToolboxWindowController
    {
        event Action<IToolButton> ToolButtonClicked;
        event Action<IToolButton> ToolButtonLongPressed;

        void InitializePalette();
        void ResetPosition();
    }
}
