/*
 * Inventory window view built on the palette toolbox base; it fills its palette from a slot list
 * and can reset its position.
 */
using System.Collections.Generic;
using Planet.Model.Inventory;
using Planet.View;
using Planet.View.Game.Toolbox;

namespace Planet.Game.Toolbox.InventoryWindowView
{
    public interface IInventoryWindowView : 
        IPaletteToolboxWindowViewBase
    {
        void InitializePalette(IList<InventorySlot> inventorySlots);
        void ResetPosition();
    }
}
