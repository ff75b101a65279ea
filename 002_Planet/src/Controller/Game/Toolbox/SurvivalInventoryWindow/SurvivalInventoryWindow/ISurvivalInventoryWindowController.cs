/*
 * Extends the inventory window contract with a ButtonClicked event carrying a
 * SurvivalInventoryWindowButtonType. It also adds slot selection by int index and on/off states
 * for the armor and status effects buttons.
 */
using System;
using Planet.Controller.Game.Toolbox.CraftWindow;
using Planet.Controller.Game.Toolbox.InventoryWindow;
using Planet.Enums.View;

namespace Planet.Controller.Game.Toolbox.SurvivalInventoryWindow.SurvivalInventoryWindow
{
    public interface ISurvivalInventoryWindowController : IInventoryWindowController
    {
        event Action<SurvivalInventoryWindowButtonType> ButtonClicked;
        void SelectSlot(int slot);
        void SetArmorButtonState(bool value);
        void SetStatusEffectsButtonState(bool value);
    }
}
