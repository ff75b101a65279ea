/*
 * Brewing stand window built on the shared tile entity window controller. UpdateView sorts the
 * player's main inventory into fuel, ingredient and potion lists for the view. The slot-click
 * override lets the base perform the move, then logs one analytics event when a valid potion
 * leaves a brewing stand for the player's inventory.
 */
using Planet.Controller.Entity;
using Planet.Controller.Shared.AdsTools;
using Planet.View;
using Planet.View.Game.Toolbox.BrewingWindow;
using Planet.View.Game.Toolbox.ChestWindow;
using System;
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Entity.TileEntity;
using Planet.Model.Inventory;
using Planet.Model.Map.Item;
using Planet.Model.Map.Item.Data;

namespace Planet.Controller.Game.Toolbox.BrewingWindow
{
    class BrewingWindowController : TileEntityWindowController, IBrewingWindowController
    {
        private readonly IBrewingWindowView _view;

        public BrewingWindowController(IBrewingWindowView view, IPlayerController playerController,
            IViewStack viewStack, IAdsToolsController adsToolsController)
            : base(view, viewStack, playerController, adsToolsController)
        {
            _view = view;
        }

        /// <summary>
        /// The three tests are independent, so one stack can appear in several lists; a stack that
        /// is both an ingredient and a potion lands in both. Only blaze powder counts as fuel.
        /// Empty stacks are skipped, and each entry keeps its main-inventory index.
        /// </summary>
        protected override void UpdateView()
        {
            var fuelSlots = new List<InventorySlot>();
            var ingredientSlots = new List<InventorySlot>();
            var potionSlots = new List<InventorySlot>();
            var mainInventory = PlayerInventoryController.Inventory.MainInventory;
            for (int i = 0; i < mainInventory.Length; i++)
            {
                var itemStack = PlayerInventoryController.Inventory[i];
                if (!itemStack.IsEmpty)
                {
                    if (itemStack.Item.IsIngredient(itemStack.ItemDamage))
                        ingredientSlots.Add(new InventorySlot(i, itemStack));
                    if (itemStack.Item.Id == (int)ItemsEnum.BlazePowder)
                        fuelSlots.Add(new InventorySlot(i, itemStack));
                    if (itemStack.Item.ItemCategory == ItemCategory.Potions)
                        potionSlots.Add(new InventorySlot(i, itemStack));
                }
            }

            _view.Refresh(fuelSlots, ingredientSlots, potionSlots);
        }

        protected override void ViewOnTileEntitySlotClicked(ITileEntity tileEntity, int index, int count, bool toPlayerInventory, int targetSlot)
        {
            // Only a move out of the stand indexes its slots; the other way index is a player slot.
            var movedItem = toPlayerInventory ? tileEntity[index].Item : null;
            var movedDamage = toPlayerInventory ? tileEntity[index].ItemDamage : (short)0;

            // The base does the actual transfer; count and targetSlot are passed on untouched.
            base.ViewOnTileEntitySlotClicked(tileEntity, index, count, toPlayerInventory, targetSlot);

            // Logs analytics only for a valid potion moved from a brewing stand into the player's
            // inventory. The slot is read before the base move, so the values describe the
            // transferred stack.
            if (toPlayerInventory
                && tileEntity.Type == TileEntityType.Brewing
                && movedItem is ItemPotion
                && movedItem.IsValidMetadata(movedDamage))
            {
                // The potion type is looked up in PotionHelper.ItemPotionInfos by the saved damage
                // value, which IsValidMetadata accepted in the check above.
                var eventName = "Crafted Potion";
                var parameters = new Dictionary<string, string>
                {
                    { "Potion", PotionHelper.ItemPotionInfos[movedDamage].PotionType }
                };

                AnalyticsWrapper.LogEventWithParameters(eventName, parameters);
            }
        }
    }
}
