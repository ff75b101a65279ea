/*
 * Releasable contract over the player's IInventoryPlayer. Init takes the hotbar as a list of ints
 * and an optional ItemStack array defaulting to null. HotbarChanged reports the hotbar as an int
 * array. The current hotbar slot, inventory slot and ItemStack are readable, while the query
 * methods cover pickup, placement, free slots, first stack index, item counts and dig time for a
 * Block.
 */
using System;
using Planet.Model.Inventory;
using Planet.Model.Map.Block;
using Planet.Model.Map.Item;
using Zenjector.Interface;

namespace Planet.Controller.Inventory
{
    public interface IPlayerInventoryController : IReleasable
    {
        event Action<int[]> HotbarChanged;

        int CurrentHotBarSlot { get; }
        int CurrentInventorySlot { get; }
        ItemStack CurrentItem { get; }
        bool HasEmptySlot { get; }
        IInventoryPlayer Inventory { get; }

        bool CanPickupItemStack(ItemStack itemStack);
        bool CanPutToInventory(ItemStack itemStack);
        int FirstAvailableStackIndex(ItemStack itemStack);
        float GetCurrentToolDigTime(Block block, int timePenalty);
        /// <summary>
        /// itemDamage defaults to 0 and checkMetadata to true, as in GetMainInventoryItemCount.
        /// </summary>
        int GetItemCount(short id, short itemDamage = 0, bool checkMetadata = true);
        int GetMainInventoryItemCount(short id, short itemDamage = 0, bool checkMetadata = true);
        void Init(System.Collections.Generic.List<int> hotbar, ItemStack[] inventory = null);
        bool IsArmorSlot(int slot);
        /// <summary>
        /// Takes the new slot together with a flag telling whether a hotbar click caused the
        /// change.
        /// </summary>
        void SetCurrentInventorySlot(int value, bool hotbarClicked);
        void UpdateInventorySlot(ItemStack itemStack, int slot);
        void UpdatePrivateChestSlot(ItemStack itemStack, int slot);
    }
}
