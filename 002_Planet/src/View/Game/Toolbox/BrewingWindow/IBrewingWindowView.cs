/*
 * Tile entity window refreshed from three slot lists: fuel, source and result contents.
 */
using System.Collections.Generic;
using Planet.Model.Inventory;

namespace Planet.View.Game.Toolbox.BrewingWindow
{
   public interface IBrewingWindowView : ITileEntityWindowView
   {
      void Refresh(List<InventorySlot> fuelContents, List<InventorySlot> sourceContents, List<InventorySlot> resultContents);
   }
}
