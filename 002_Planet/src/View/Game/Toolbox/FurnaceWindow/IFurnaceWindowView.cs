/*
 * Furnace tile entity window refreshed from fuel and source slot lists, with a slot update event
 * carrying the stack and a furnace button type.
 */
using System;
using Planet.Enums.View;
using Planet.Model.Inventory;
using Planet.Model.Map.Item;
using System.Collections.Generic;

namespace Planet.View.Game.Toolbox.FurnaceWindow
{
   public interface IFurnaceWindowView : ITileEntityWindowView
   {
      event Action<ItemStack, FurnaceButtonType> NotifySlotUpdated;

      void Refresh(List<InventorySlot> fuelContents, List<InventorySlot> sourceContents);
      /// <summary>
      /// Shows a result stack with a description; the preview flag marks it as a preview.
      /// </summary>
      void SetPreviewResult(ItemStack result, String description, Boolean preview);
   }
}
