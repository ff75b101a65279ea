/*
 * Survival inventory window that adds button click events and a craft button transform. It also
 * takes armor and status effects button toggles, slot selection and single-slot updates from an
 * item stack.
 */
using System;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Game.Toolbox.InventoryWindowView;
using Planet.Model.Map.Item;
using UnityEngine;

namespace Planet.View.Game.Toolbox.SurvivalInventoryWindowView
{
   public interface ISurvivalInventoryWindowView : IInventoryWindowView
   {
      event Action<SurvivalInventoryWindowButtonType> ButtonClicked;

      Transform CraftButton { get; }
      void EnableArmorButton(Boolean value);
      void EnableStatusEffectsButton(Boolean value);
      void SelectSlot(Int32 slot);
      void UpdateInventorySlot(ItemStack itemStack, Int32 slot);
   }
}
