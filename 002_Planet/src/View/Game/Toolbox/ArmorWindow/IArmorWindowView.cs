/*
 * Contract for the armor toolbox window. It shows armor slots and a player model with a skin
 * texture, and raises icon click and interface initialization events. It takes armor contents both
 * as item stacks and as inventory slots.
 */
using System;
using Planet.Model.Inventory;
using Planet.Model.Map.Item;
using Planet.View.Shared.ToolButton;
using UnityEngine;
using Planet.Enums;

namespace Planet.View.Game.Toolbox.ArmorWindow
{
   public interface IArmorWindowView : IPaletteToolboxWindowViewBase
   {
      event Action<IToolButton> IconClicked;
      event Action InterfaceInitialized;

      void ClearArmorIcon(ArmorType armorType);
      void EnablePlayerRenderer(Boolean state);
      void HidePlayerModel();
      /// <summary>
      /// Takes the maximum inventory size and the player skin texture; UpdatePlayerSkin replaces
      /// the texture later.
      /// </summary>
      void Initialize(Int32 maxInventorySize, Texture texture);
      /// <summary>
      /// Takes the armor item stacks and the inventory armor slots in one call.
      /// </summary>
      void Refresh(ItemStack[] armorContents, InventorySlot[] inventoryArmorContents);
      void SetArmor(ItemStack itemStack, Int32 slot);
      void SetItemGameObject(ItemStack currentItem);
      void ShowPlayerModel();
      void UpdatePlayerSkin(Texture texture);
   }
}
