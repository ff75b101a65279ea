using System;
using Planet.Model.Map.Item;

namespace Planet.Model.Inventory
{
    /// <summary>
    /// The player's inventory: the main slots (the hotbar shows some of them), four armour slots
    /// numbered after the main ones, and the private chest. A survival inventory has 36 main
    /// slots the player fills and rearranges; empty slots hold ItemStack.Empty.
    /// </summary>
    public class InventoryPlayer : IInventoryPlayer
    {
        public const int ArmorSlotsCount = 4;
        public const int DefaultHotBarSize = 9;
        public const int PrivateChestSize = 27;
        public const int SurvivalInventorySize = 36;

        public InventoryPlayer() : this(SurvivalInventorySize, true)
        {
        }

        protected InventoryPlayer(int mainInventorySize, bool changeable)
        {
            ChangeableInventory = changeable;
            MainInventory = new ItemStack[mainInventorySize];
            ArmorInventory = new ItemStack[ArmorSlotsCount];
            PrivateChestInventory = new ItemStack[PrivateChestSize];
            HotBar = new int[DefaultHotBarSize];
            for (var i = 0; i < HotBar.Length; i++)
                HotBar[i] = i;
            ClearAll();
        }

        public event Action<int, ItemStack> InventorySlotChanged;

        /// <summary>
        /// Main slots first, then the armour slots.
        /// </summary>
        public ItemStack this[int index]
        {
            get { return index < MaxInventorySize ? MainInventory[index] : ArmorInventory[index - MaxInventorySize]; }
            set
            {
                if (index < MaxInventorySize)
                    MainInventory[index] = value;
                else
                    ArmorInventory[index - MaxInventorySize] = value;
            }
        }

        public ItemStack[] ArmorInventory { get; set; }

        public bool ChangeableInventory { get; }

        /// <summary>
        /// The main inventory slot each hotbar slot shows.
        /// </summary>
        public int[] HotBar { get; set; }

        public ItemStack[] MainInventory { get; set; }

        public int MaxInventorySize => MainInventory.Length;

        public ItemStack[] PrivateChestInventory { get; }

        public void ClearAll()
        {
            Clear(MainInventory);
            Clear(ArmorInventory);
            Clear(PrivateChestInventory);
        }

        public void NotifyInventorySlotChanged(int slot, ItemStack itemStack)
        {
            InventorySlotChanged?.Invoke(slot, itemStack);
        }

        /// <summary>
        /// Keeps the slots the hotbar already shows; new hotbar slots show the main slot of the
        /// same number.
        /// </summary>
        public void SetHotBarSize(int size)
        {
            var hotBar = new int[size];
            for (var i = 0; i < size; i++)
                hotBar[i] = i < HotBar.Length ? HotBar[i] : i;
            HotBar = hotBar;
        }

        private static void Clear(ItemStack[] slots)
        {
            for (var i = 0; i < slots.Length; i++)
                slots[i] = ItemStack.Empty;
        }
    }
}
