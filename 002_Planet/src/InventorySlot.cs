using Planet.Model.Map.Item;

namespace Planet
{
    /// <summary>
    /// One inventory slot shown by a tool button: the slot index and the stack it holds. A slot
    /// made without a stack, or cleared, holds ItemStack.Empty.
    /// </summary>
    public class InventorySlot
    {
        public int Index { get; private set; }

        public ItemStack ItemStack { get; private set; }

        public InventorySlot(int index)
            : this(index, null)
        {
        }

        public InventorySlot(int index, ItemStack itemStack)
        {
            Index = index;
            SetItemStack(itemStack);
        }

        public void Clear()
        {
            ItemStack = ItemStack.Empty;
        }

        public void SetIndex(int index)
        {
            Index = index;
        }

        public void SetItemStack(ItemStack itemStack)
        {
            ItemStack = itemStack ?? ItemStack.Empty;
        }
    }
}
