/*
 * Base controller for a player's inventory, working on the Inventory model. It maps hotbar
 * positions to main-inventory indices, finds where an item stack can go, counts items by id and
 * damage, and writes stacks into main, armor or private-chest storage. Slot numbers at or above
 * MaxInventorySize address the armor array. SetCurrentInventorySlot moves the selection, swaps
 * hotbar entries or writes a slot into the hotbar, then reports the hotbar array through
 * HotbarChanged. Only subclasses assign Inventory, and almost every member reads it, so it must be
 * set before use.
 */
using System;
using Planet.Tools;
using Zenjector.Interface;

namespace Planet.Controller.Inventory
{
    public abstract class PlayerInventoryController : IPlayerInventoryController, IReleasable
    {
        private Action<int[]> _hotbarChanged;

        public abstract bool CanPickupItemStack(Model.Map.Item.ItemStack itemStack);

        public abstract void Init(System.Collections.Generic.List<int> hotbar, Model.Map.Item.ItemStack[] inventory = null);
        /// <summary>
        /// Adding a handler first discards every earlier one, so only the most recently added
        /// handler is ever called.
        /// </summary>
        public event Action<int[]> HotbarChanged
        {
            add
            {
                _hotbarChanged = null;
                _hotbarChanged += value;
            }
            remove { _hotbarChanged -= value; }
        }

        protected float DefaultDigSpeed { get; set; }

        /// <summary>
        /// Scans only the first MaxInventorySize main slots and returns -1 when all of them are
        /// occupied.
        /// </summary>
        private int FirstEmptyStackIndex
        {
            get
            {
                for (int index = 0; index < Inventory.MaxInventorySize; ++index)
                {
                    if (Inventory.MainInventory[index].IsEmpty)
                        return index;
                }

                return -1;
            }
        }

        public int CurrentHotBarSlot { get; private set; }

        /// <summary>
        /// Translates the selected hotbar position into a main-inventory index through the HotBar
        /// array. -1 means nothing is selected, and any other out-of-range position throws.
        /// </summary>
        public int CurrentInventorySlot
        {
            get
            {
                if (CurrentHotBarSlot < Inventory.HotBar.Length &&
                    CurrentHotBarSlot >= 0)
                    return Inventory.HotBar[CurrentHotBarSlot];
                if (CurrentHotBarSlot == -1)
                    return -1;
                throw new ArgumentOutOfRangeException("CurrentHotBarSlot: " + CurrentHotBarSlot);
            }
        }

        /// <summary>
        /// Returns ItemStack.Empty when nothing is selected, so callers need no -1 check.
        /// </summary>
        public Model.Map.Item.ItemStack CurrentItem
        {
            get
            {
                return CurrentInventorySlot >= 0
                    ? Inventory.MainInventory[CurrentInventorySlot]
                    : Model.Map.Item.ItemStack.Empty;
            }
        }

        public Model.Inventory.IInventoryPlayer Inventory { get; protected set; }

        public abstract bool HasEmptySlot { get; }

        protected PlayerInventoryController()
        {
            // This is the value the default GetCurrentToolDigTime returns, and the tutorial
            // subclass halves it.
            DefaultDigSpeed = 44f;
        }

        /// <summary>
        /// True when there is either a free slot or a matching stack with room for the whole
        /// incoming count.
        /// </summary>
        public bool CanPutToInventory(Model.Map.Item.ItemStack itemStack)
        {
            return FirstEmptyStackIndex != -1 || GetFirstAvailableStackIndex(itemStack) != -1;
        }

        /// <summary>
        /// Merging into an existing matching stack is preferred over opening an empty slot. The
        /// result is -1 when neither exists.
        /// </summary>
        public int FirstAvailableStackIndex(Model.Map.Item.ItemStack itemStack)
        {
            int availableStackIndex = GetFirstAvailableStackIndex(itemStack);
            if (availableStackIndex == -1)
                availableStackIndex = FirstEmptyStackIndex;
            return availableStackIndex;
        }

        public virtual float GetCurrentToolDigTime(Model.Map.Block.Block block, int timePenalty)
        {
            return DefaultDigSpeed;
        }

        /// <summary>
        /// Sums matching stacks across the main and armor arrays. The private chest is not
        /// included.
        /// </summary>
        public int GetItemCount(short id, short itemDamage = 0, bool checkMetadata = true)
        {
            return GetMainInventoryItemCount(id, itemDamage, checkMetadata) + GetInventoryItemCount(
                       Inventory.ArmorInventory, id, itemDamage, checkMetadata);
        }

        public int GetMainInventoryItemCount(short id, short itemDamage = 0, bool checkMetadata = true)
        {
            return GetInventoryItemCount(Inventory.MainInventory, id, itemDamage,
                checkMetadata);
        }


        public bool IsArmorSlot(int slot)
        {
            return slot >= Inventory.MaxInventorySize;
        }

        /// <summary>
        /// value is a main-inventory index, not a hotbar position. -1 clears the selection without
        /// raising HotbarChanged. If the index is already on the hotbar, the selection moves there
        /// or entries swap. Otherwise it overwrites the current hotbar position, or position 0 when
        /// nothing is selected.
        /// </summary>
        public void SetCurrentInventorySlot(int value, bool hotbarClicked)
        {
            if (value == -1)
            {
                CurrentHotBarSlot = value;
            }
            else
            {
                int indexOfInventorySlotInHotBar = GetIndexOfInventorySlotInHotBar(value);
                if (indexOfInventorySlotInHotBar == -1)
                {
                    PutInventorySlotInCurrentOrDefaultHotBarSlot(value);
                }
                else
                {
                    // The slot is already the selected one, so nothing changes and no event fires.
                    if (CurrentHotBarSlot == indexOfInventorySlotInHotBar)
                        return;
                    UpdateCurrentHotBarSlotOrSwapSlots(value, hotbarClicked, indexOfInventorySlotInHotBar);
                }
            }
        }

        /// <summary>
        /// When the change does not come from a hotbar click and something is selected, the chosen
        /// slot is moved into the current position and the displaced entry takes its old place, so
        /// the selected position stays put. Example: HotBar [4,7,9], current 0, value 9 gives
        /// [9,7,4] with current still 0. Otherwise the selection jumps to where the slot already
        /// sits.
        /// </summary>
        private void UpdateCurrentHotBarSlotOrSwapSlots(int value, bool hotbarClicked, int hotBarSlotIndex)
        {
            if (!hotbarClicked && CurrentHotBarSlot != -1)
            {
                SwapHotBarItems(CurrentHotBarSlot, hotBarSlotIndex, value);
            }
            else
            {
                CurrentHotBarSlot = hotBarSlotIndex;
            }

            OnHotbarChanged(Inventory.HotBar);
        }

        /// <summary>
        /// The overwritten slot index simply drops off the hotbar.
        /// </summary>
        private void PutInventorySlotInCurrentOrDefaultHotBarSlot(int value)
        {
            if (CurrentHotBarSlot == -1)
                CurrentHotBarSlot = 0;
            Inventory.HotBar[CurrentHotBarSlot] = value;
            OnHotbarChanged(Inventory.HotBar);
        }

        /// <summary>
        /// Returns the first hotbar position holding this inventory index, or -1.
        /// </summary>
        private int GetIndexOfInventorySlotInHotBar(int value)
        {
            int hotBarSlotIndex = -1;
            for (int index = 0; index < Inventory.HotBar.Length; ++index)
            {
                if (Inventory.HotBar[index] == value)
                {
                    hotBarSlotIndex = index;
                    break;
                }
            }

            return hotBarSlotIndex;
        }

        /// <summary>
        /// Uses combined numbering. For example, with MaxInventorySize 36, slot 37 writes armor
        /// index 1. The model is notified with the original combined slot number.
        /// </summary>
        public void UpdateInventorySlot(Model.Map.Item.ItemStack itemStack, int slot)
        {
            if (slot >= Inventory.MaxInventorySize)
                Inventory.ArmorInventory[
                        slot - Inventory.MaxInventorySize] =
                    itemStack;
            else
                Inventory.MainInventory[slot] = itemStack;
            Inventory.NotifyInventorySlotChanged(slot, itemStack);
        }

        /// <summary>
        /// Only indices below 27 are written. Larger ones are logged and ignored. Unlike
        /// UpdateInventorySlot, no change notification is sent.
        /// </summary>
        public void UpdatePrivateChestSlot(Model.Map.Item.ItemStack itemStack, int slot)
        {
            if (slot < 27)
            {
                Inventory.PrivateChestInventory[slot] = itemStack;
            }
            else
            {
                SLogger.LogError(string.Format("Slot with index {0} was outside the bounds of the PrivateChestInventory",
                    slot), false);
            }
        }

        /// <summary>
        /// Empties the inventory model and drops the hotbar handler. It returns null rather than a
        /// list of further releasables.
        /// </summary>
        public System.Collections.Generic.IList<IReleasable> Release()
        {
            Inventory.ClearAll();
            _hotbarChanged = null;
            return null;
        }

        /// <summary>
        /// SurvivalInventoryController divides its dig time by this value, and 1 leaves the time
        /// unchanged.
        /// </summary>
        protected virtual float GetCurrentToolDigModifier(Model.Map.Block.Block block)
        {
            return 1f;
        }

        /// <summary>
        /// A slot qualifies when it holds the same item id and damage, is stackable, and the
        /// combined size stays within the incoming stack's MaxStackSize. This scan covers
        /// MainInventory's full length.
        /// </summary>
        private int GetFirstAvailableStackIndex(Model.Map.Item.ItemStack itemStack)
        {
            for (int index = 0; index < Inventory.MainInventory.Length; ++index)
            {
                Model.Map.Item.ItemStack itemStack1 = Inventory.MainInventory[index];
                if (itemStack1.Item.Id == itemStack.Item.Id && itemStack1.IsStackable &&
                    itemStack1.StackSize + itemStack.StackSize <= itemStack.MaxStackSize &&
                    itemStack1.ItemDamage == itemStack.ItemDamage)
                    return index;
            }

            return -1;
        }

        /// <summary>
        /// A stack counts when its id matches and the item has no subtypes, or metadata checking is
        /// off, or its damage equals itemDamage. Example: stacks of 3 (damage 0) and 2 (damage 1)
        /// of a subtyped item give 3 with checkMetadata and 5 without.
        /// </summary>
        private static int GetInventoryItemCount(Model.Map.Item.ItemStack[] inventory, short id, short itemDamage = 0,
            bool checkMetadata = true)
        {
            int num = 0;
            for (int index = 0; index < inventory.Length; ++index)
            {
                Model.Map.Item.ItemStack itemStack = inventory[index];
                if (itemStack.Item.Id == id)
                {
                    if (itemStack.ItemDamage == itemDamage && itemStack.HasSubtypes ||
                        !itemStack.HasSubtypes || !checkMetadata)
                        num += itemStack.StackSize;
                }
            }

            return num;
        }

        private void OnHotbarChanged(int[] hotBar)
        {
            if (_hotbarChanged != null)
                _hotbarChanged(hotBar);
        }

        /// <summary>
        /// index is where value currently sits, and it receives the entry displaced from
        /// currentHotBarSlot.
        /// </summary>
        private void SwapHotBarItems(int currentHotBarSlot, int index, int value)
        {
            int hotBarIndex = Inventory.HotBar[currentHotBarSlot];
            Inventory.HotBar[currentHotBarSlot] = value;
            Inventory.HotBar[index] = hotBarIndex;
        }
    }
}
