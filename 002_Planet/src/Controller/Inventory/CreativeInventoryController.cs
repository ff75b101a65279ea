/*
 * Fills a creative-mode inventory with one single-count stack for every valid item variant and
 * sets up the hot bar. Init clears the inventory, then walks each ItemCategory value in enum
 * order, each item id listed for that category, and each metadata index below SubItemsCount,
 * writing stacks into consecutive MainInventory slots. The hot bar then gets the given entries, or
 * 0, 1, 2 and so on when none are given. The controller reports no empty slot and answers no to
 * every pickup check.
 */
using System;
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Inventory;
using Planet.Model.Map.Item;
using UnityEngine;

namespace Planet.Controller.Inventory
{
    public class CreativeInventoryController : PlayerInventoryController
    {
        private readonly IItemSet _itemSet;
        private readonly IItemStackFactory _itemStackFactory;

        /// <summary>
        /// Always false, so any caller that checks for free space treats this inventory as full.
        /// </summary>
        public override bool HasEmptySlot
        {
            get { return false; }
        }

        public CreativeInventoryController(IInventoryPlayer inventoryCreative, IItemSet itemSet, IItemStackFactory itemStackFactory, float digSpeed)
        {
            _itemSet = itemSet;
            _itemStackFactory = itemStackFactory;

            Inventory = inventoryCreative;
            DefaultDigSpeed = digSpeed;
        }

        public override bool CanPickupItemStack(ItemStack itemStack)
        {
            return false;
        }

        public override void Init(List<int> hotbar, ItemStack[] inventory = null)
        {
            Inventory.ClearAll();

            // c is the next MainInventory slot to write; it only grows, so stacks fill slots from
            // 0 in category, item and metadata order.
            int c = 0;
            foreach (var category in (ItemCategory[]) Enum.GetValues(typeof(ItemCategory)))
            {
                for (int itemIndex = 0; itemIndex < _itemSet.ItemsByCategories[category].Count; itemIndex++)
                {
                    int item = _itemSet.ItemsByCategories[category][itemIndex];
                    Planet.Model.Map.Item.Item it = _itemSet[item];
                    // Skips ids with no item, items flagged to stay off the palette, and invalid
                    // items.
                    if ((it == null) || it.DontAddToPalette || !it.IsValid)
                    {
                        continue;
                    }

                    int count = it.SubItemsCount;
                    // Each metadata value becomes the stack's itemDamage; an item with
                    // SubItemsCount 3 yields stacks with damage 0, 1 and 2, less any value
                    // IsValidMetadata rejects.
                    for (short i = 0; i < count; i++)
                    {
                        if (!it.IsValidMetadata(i))
                        {
                            continue;
                        }

                        ItemStack itemStack = _itemStackFactory.CreateItemStack(it.Id, stackSize: 1, itemDamage: i);
                        Inventory.MainInventory[c++] = itemStack;
                    }
                }
            }

            if (hotbar.Count > 0)
            {
                // Copies up to the shorter length; 5 saved entries into a 9-slot bar fill slots 0
                // to 4 and this loop leaves slots 5 to 8 untouched.
                for (int i = 0; i < Mathf.Min(Inventory.HotBar.Length, hotbar.Count); i++)
                {
                    Inventory.HotBar[i] = hotbar[i];
                }
            }
            else
            {
                for (int i = 0; i < Inventory.HotBar.Length; i++)
                {
                    // With no saved hot bar, slot i gets the value i.
                    Inventory.HotBar[i] = i;
                }
            }
        }
    }
}
