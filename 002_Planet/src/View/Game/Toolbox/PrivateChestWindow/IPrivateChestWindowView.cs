/*
 * Chest window declaring a slot click event that carries an ItemStack; its name hides the
 * inherited TileEntitySlotClicked that carries an ITileEntity.
 */
using System;
using Planet.Model.Map.Item;
using Planet.View.Game.Toolbox.ChestWindow;

namespace Planet.View.Game.Toolbox.PrivateChestWindow
{
   public interface IPrivateChestWindowView : IChestWindowView
   {
      event Action<ItemStack, Int32, Int32, Boolean, Int32> TileEntitySlotClicked;
   }
}
