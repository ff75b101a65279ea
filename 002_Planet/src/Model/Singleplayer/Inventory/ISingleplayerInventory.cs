/*
 * Player inventory component contract. It holds main and armor ItemStack arrays, an int hotbar, a
 * settable selected slot with its current item, and an indexer over slots. Both add methods return
 * a List<int>. It also checks block harvesting and totals and damages armor. It decreases the
 * current item count, by 1 unless told otherwise, and removes stacks with metadata matching on by
 * default. It reads from an NbtList and writes into a tag list.
 */
using System.Collections.Generic;
using Planet.Controller.Inventory;
using Planet.Model.Map.Block;
using Planet.Model.Map.Item;
using Planet.Service.Singleplayer.Components;

namespace Planet.Model.Singleplayer.Inventory
{
    public interface ISingleplayerInventory : IComponent
    {
        int CurrentInventorySlot { get; set; }
        ItemStack CurrentItem { get; }
        int FirstEmptyStackIndex { get; }
        int[] HotBar { get; }
        IPlayerInventoryController InventoryController { get; }
        ItemStack[] MainInventory { get; }

        ItemStack[] ArmorInventory { get; }

        ItemStack this[int index] { get; set; }

        List<int> AddItemStack(ItemStack itemStack, byte count);
        List<int> AddItemStackToInventory(ItemStack itemStack);

        int TotalArmorValue { get; }

        bool CanHarvestBlock(Block block);

        void Clear();

        void DamageArmor(int damage);

        void DecreaseCurrentItemCount(byte size = 1);

        int FirstAvailableStackIndex(ItemStack itemStack);

        void ReadFromNbtFile(LibNbt.Tags.NbtList inventoryNbtCompound);

        void RemoveItemStackFromInventory(ItemStack itemStack, bool checkMetadata = true);

        List<LibNbt.Tags.NbtTag> WriteToNbtFile(List<LibNbt.Tags.NbtTag> nbtList);
    }
}
