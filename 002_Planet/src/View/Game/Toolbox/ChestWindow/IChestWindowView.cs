/*
 * Chest tile entity window refreshed from an item stack array together with an inventory side
 * type.
 */
using Planet.Enums.View;
using Planet.Model.Map.Item;

namespace Planet.View.Game.Toolbox.ChestWindow
{
   /// <summary>
   /// Passed to Refresh as paletteType to tell the player inventory from the internal one.
   /// </summary>
   public enum TwoSidedTileEntityInventoryType
   {
      Player,
      Internal,
   }

   public interface IChestWindowView : ITileEntityWindowView
   {
      void Refresh(ItemStack[] inventoryPrivateChestInventory, TwoSidedTileEntityInventoryType paletteType);
   }
}
