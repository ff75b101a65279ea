/*
 * Holds a count, a damage or metadata value and an optional color for one Item, and forwards use,
 * harvest, hit and mining queries to that Item. Damage builds up toward MaxDurability, and when it
 * reaches it the stack loses one. A stack is empty when its item id is 0 or its size is 0. The
 * stack writes itself to NBT as Id, Count, Damage and an optional RGB.
 */
using System;
using LibNbt.Tags;
using Planet.Controller.Entity;
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Service.Map;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Item
{
    public class ItemStack
    {
        /// <summary>
        /// Item id 0 and size 0, so IsEmpty is true and NeedToRemove is false.
        /// </summary>
        public static ItemStack Empty = new ItemStack(new Item(0), 0, 0);

        public bool HasSubtypes => Item.HasSubtypes;
        /// <summary>
        /// Broken when damage equals the maximum; with maximum 59, damage 59 counts as broken.
        /// </summary>
        private bool IsCurrentItemBroken => MaxDurability - ItemDamage == 0 && IsItemStackDamageable;
        public bool IsItemDamaged => IsItemStackDamageable && ItemDamage > 0;
        /// <summary>
        /// Items with subtypes use ItemDamage as metadata rather than wear, so they are never
        /// damageable.
        /// </summary>
        public bool IsItemStackDamageable => Item.MaxDurability > 0 && !HasSubtypes;
        /// <summary>
        /// A damaged tool never stacks, even if its MaxStackSize is above 1.
        /// </summary>
        public bool IsStackable => MaxStackSize > 1 && (!IsItemStackDamageable || !IsItemDamaged);
        public Item Item { get; private set; }
        public short ItemDamage { get; private set; }
        public string ItemName => Item.GetName(ItemDamage);
        public int MaxDurability => Item.MaxDurability;
        public byte MaxStackSize => Item.MaxStackSize;
        public bool NeedToRemove => (StackSize == 0 || IsCurrentItemBroken) && Item.Id != 0;
        public bool IsEmpty => Item.Id == 0 || StackSize == 0;
        public int? RGB { get; private set; }
        public byte StackSize { get; private set; }

        public ItemStack(Item item, byte stackSize = 1, int itemDamage = 0, int? rgb = null)
        {
            Item = item;
            StackSize = stackSize;
            ItemDamage = (short) itemDamage;
            RGB = rgb;
        }

        public bool CanHarvestBlock(Block.Block block)
        {
            return Item.CanHarvestBlock(block);
        }

        public ItemStack Clone()
        {
            return new ItemStack(Item, StackSize, ItemDamage, RGB);
        }

        /// <summary>
        /// Example: maximum 59, damage 50, hit 20; the clamp turns 70 into 59, the stack is broken,
        /// and one is removed from the count.
        /// </summary>
        public void DamageItem(short damage)
        {
            if (IsItemStackDamageable)
            {
                ItemDamage = DecreaseItemDurability(damage);
            }

            if (IsCurrentItemBroken)
            {
                DecreaseItemCount();
            }
        }

        /// <summary>
        /// Byte subtraction wraps around: size 1 minus 2 gives 255, which exceeds MaxStackSize and
        /// is reset to 0.
        /// </summary>
        public void DecreaseItemCount(byte count = 1)
        {
            StackSize -= count;
            if (StackSize > MaxStackSize)
                StackSize = 0;
        }

        public int GetDamageVsEntity()
        {
            return Item.GetDamageVsEntity();
        }

        public float GetStrengthVsBlock(Block.Block block)
        {
            return Item.GetStrengthVsBlock(block);
        }

        public void HitEntity()
        {
            Item.HitEntity(this);
        }

        /// <summary>
        /// Adds only what fits and returns the amount added: size 60, maximum 64, request 10 adds 4
        /// and returns 4.
        /// </summary>
        public byte IncreaseItemCount(byte count)
        {
            if ((StackSize + count) > MaxStackSize)
                count = (byte)(MaxStackSize - StackSize);
            StackSize += count;
            return count;
        }

        /// <summary>
        /// &amp; binds tighter than ||, so damage is compared only when withMetadata is true; the
        /// item and RGB must match in either case.
        /// </summary>
        public bool IsItemEqual(ItemStack itemStack, bool withMetadata = true)
        {
            if (Item.Equals(itemStack.Item))
                if (ItemDamage == itemStack.ItemDamage & withMetadata || !withMetadata)
                    if (itemStack.RGB == RGB)
                        return true;

            return false;
        }

        public bool OnBlockDestroyed(IMap map, byte id)
        {
            return Item.OnBlockDestroyed(map, this, id);
        }

        public void SetStackSize(byte count)
        {
            StackSize = count;
        }

        public override string ToString()
        {
            return string.Format("ItemStack: [id: {0}, count: {1}, Metadata: {2}, Color: {3}", Item.Id, StackSize, ItemDamage, RGB ?? 0);
        }

        public bool UseItem(Block.Block blockInHand, CardinalDirections side, Vector3i hitPosition, Vector3i position, IMap map, IBlockDataFactory blockDataFactory, IPlayerController playerController, IBlocksProcessService blocksProcessService, IBlockSet blockSet)
        {
            // The size check comes first, so an empty stack never reaches Item.Use.
            return StackSize > 0 && Item.Use(this, blockInHand, side, hitPosition, position, map, blockDataFactory, playerController, blocksProcessService, blockSet);
        }

        public NbtCompound WriteToNbtFile(NbtCompound nbtCompound)
        {
            nbtCompound.Tags.Add(new NbtShort("Id", Item.Id));
            nbtCompound.Tags.Add(new NbtByte("Count", StackSize));
            nbtCompound.Tags.Add(new NbtShort("Damage", ItemDamage));
            if (RGB != null)
                nbtCompound.Tags.Add(new NbtInt("RGB", RGB.Value));
            return nbtCompound;
        }

        #region Private methods

        /// <summary>
        /// Adds the given amount to the current damage and clamps the result to 0..MaxDurability,
        /// so a negative amount lowers damage but never below 0.
        /// </summary>
        private short DecreaseItemDurability(short itemDamage)
        {
            return (short)MathU.Clamp(ItemDamage + itemDamage, 0, MaxDurability);
        }

        #endregion
    }
}
