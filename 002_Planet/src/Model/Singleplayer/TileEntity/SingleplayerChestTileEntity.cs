/*
 * Models a chest as a fixed-size slot array, 27 slots by default, that subclasses may resize.
 * AddItemStack spreads a count first into matching stacks that are not full, then into empty
 * slots. It repeats until the count is placed or no slot fits, and reports every index it touched.
 * NBT read/write stores slots as an Items list keyed by slot index.
 */
using System.Collections.Generic;
using LibNbt.Tags;
using Planet.Enums;
using Planet.Model.Map.Item;
using Planet.Model.Singleplayer.Entity;
using Planet.Service.Network;
using protocol;
using UnityEngine;
using Zenject;

namespace Planet.Model.Singleplayer.TileEntity
{
    public class SingleplayerChestTileEntity : SingleplayerTileEntityInventory
    {
        private readonly IItemStackFactory _itemStackFactory;

        public override ItemStack this[int index]
        {
            get
            {
                return Inventory[index];
            }
            set
            {
                Inventory[index] = value;
            }
        }

        /// <summary>
        /// Returns the first empty slot, or -1 if none is empty.
        /// </summary>
        private int FirstEmptyStackIndex
        {
            get
            {
                for (int i = 0; i < Inventory.Length; i++)
                {
                    if (this[i].IsEmpty)
                    {
                        return i;
                    }
                }
                return -1;
            }
        }

        public override string Id
        {
            get
            {
                return TileEntityType.Chest.ToString();
            }
        }

        /// <summary>
        /// The array is sized from the virtual InventorySize in the constructor, so a subclass
        /// override of it sets the size. This works because the override returns a constant and
        /// does not depend on subclass fields.
        /// </summary>
        public override ItemStack[] Inventory { get; }

        public virtual int InventorySize
        {
            get
            {
                return 27;
            }
        }

        public override pBlockEntityType Type
        {
            get
            {
                return pBlockEntityType.CHEST;
            }
        }

        public SingleplayerChestTileEntity(IItemStackFactory itemStackFactory)
        {
            _itemStackFactory = itemStackFactory;
            Inventory = new ItemStack[InventorySize];
            for (int i = 0; i < Inventory.Length; i++)
            {
                Inventory[i] = ItemStack.Empty;
            }
        }

        /// <summary>
        /// Each pass takes the best slot, adds what it can and subtracts that from count. For
        /// example, 20 items with a stack of 60 of 64 put 4 there, then the remaining 16 go to the
        /// first empty slot. Returns an empty list, not null, if nothing fits.
        /// </summary>
        public override List<int> AddItemStack(ItemStack itemStack, byte count)
        {
            List<int> result = new List<int>();
            do
            {
                int newIndex = GetAvailableIndex(itemStack);
                if (newIndex == -1)
                {
                    break;
                }

                result.Add(newIndex);

                ItemStack stackAtNewIndex = Inventory[newIndex];

                byte toAdd;

                if (stackAtNewIndex.IsEmpty)
                {
                    ItemStack stackClone = itemStack.Clone();
                    stackClone.SetStackSize(count);
                    this[newIndex] = stackClone;
                    toAdd = count;
                }
                else
                {
                    // The return value is treated as the number of items actually added. It is
                    // used both to reduce the source and to reduce count.
                    toAdd = stackAtNewIndex.IncreaseItemCount(count);
                }

                itemStack.DecreaseItemCount(toAdd);
            
                count -= toAdd;

            } while (count > 0);

            return result;
        }

        public override void ApplyChange()
        {
            DoNotifyUpdateTileEntity(this);
        }

        public override void ReadfromNbtFile(NbtCompound tileEntityCompound)
        {
            base.ReadfromNbtFile(tileEntityCompound);

            // Slot indexes the inventory directly. Slots not listed keep the Empty value set by
            // the constructor.
            NbtList items = tileEntityCompound.Get<NbtList>("Items");
            for (int i = 0; i < items.Tags.Count; i++)
            {
                NbtCompound item = items[i].Query<NbtCompound>("");
                byte slot = item.Get<NbtByte>("Slot").Value;
                short type = item.Get<NbtShort>("Id").Value;
                byte num = item.Get<NbtByte>("Count").Value;
                short itemDamage = item.Get<NbtShort>("Damage").Value;
                int? rgb = null;
                if (item.Tags.Exists(t => t.Query<NbtInt>("/RGB") != null))
                {
                    rgb = item.Get<NbtInt>("RGB").Value;
                }
                ItemStack itemStack = _itemStackFactory.CreateItemStack(type, num, itemDamage, rgb);
                Inventory[slot] = itemStack;
            }
        }

        public override void WriteToNbtFile(NbtCompound tileEntityCompound)
        {
            base.WriteToNbtFile(tileEntityCompound);

            NbtList itemsList = new NbtList();
            for (int i = 0; i < Inventory.Length; i++)
            {
                // Every slot that is not null is written with its index.
                if (Inventory[i] != null)
                {
                    var compound = new NbtCompound();
                    compound.Tags.Add(new NbtByte("Slot", (byte)i));
                    Inventory[i].WriteToNbtFile(compound);
                    itemsList.Tags.Add(compound);
                }
            }
            tileEntityCompound.Tags.Add(new NbtList("Items", itemsList.Tags, NbtTagType.Compound));
        }

        /// <summary>
        /// Prefers topping up a partial matching stack over starting a new one. Returns -1 only
        /// when neither kind of slot exists.
        /// </summary>
        private int GetAvailableIndex(ItemStack itemStack)
        {
            int firstAvailableStackIndex = GetFirstAvailableStackIndex(itemStack);
            if (firstAvailableStackIndex == -1)
            {
                return FirstEmptyStackIndex;
            }
            return firstAvailableStackIndex;
        }

        private int GetFirstAvailableStackIndex(ItemStack itemStack)
        {
            for (int i = 0; i < Inventory.Length; i++)
            {
                ItemStack stack = this[i];
                if (!stack.IsEmpty && stack.IsItemEqual(itemStack, true) && stack.IsStackable && stack.StackSize < stack.MaxStackSize)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
