/*
 * Survival rules on top of the base inventory controller: pickup checks, dig time from block
 * hardness and the held item, loading a saved inventory and hotbar, and removing a quantity of one
 * item across several stacks. Saved indices past MaxInventorySize go to the armor array, matching
 * the base class's combined slot numbering.
 */
namespace Planet.Controller.Inventory
{
    public class SurvivalInventoryController : PlayerInventoryController
    {
        /// <summary>
        /// Reads slots through the Inventory indexer for MainInventory's length and stops at the
        /// first empty one.
        /// </summary>
        public override bool HasEmptySlot
        {
            get
            {
                for (int index = 0; index < Inventory.MainInventory.Length; ++index)
                {
                    if (Inventory[index].IsEmpty)
                        return true;
                }

                return false;
            }
        }

        public SurvivalInventoryController(Model.Inventory.IInventoryPlayer inventorySurvival)
        {
            Inventory = inventorySurvival;
        }

        /// <summary>
        /// Pickup is allowed into any empty slot, or when an occupied stack can absorb the whole
        /// incoming count.
        /// </summary>
        public override bool CanPickupItemStack(Model.Map.Item.ItemStack itemStack)
        {
            return HasEmptySlot || CanBeStackedInOccupiedSlot(itemStack);
        }

        /// <summary>
        /// Takes block hardness times 30 if the block can be harvested or times 100 if not, divides
        /// by the held item's strength, then multiplies by timePenalty. With no block, the result
        /// is timePenalty alone. Example: hardness 2, harvestable, strength 4, penalty 1 gives
        /// 2*30/4 = 15.
        /// </summary>
        public override float GetCurrentToolDigTime(Model.Map.Block.Block block, int timePenalty)
        {
            return (block != null
                ? block.BlockHardness * (CanHarvestBlock(block) ? 30 : 100) / GetCurrentToolDigModifier(block)
                : 1f) * timePenalty;
        }

        /// <summary>
        /// Clears the model before copying the saved stacks. Saved hotbar entries are copied up to
        /// the hotbar's length, and any remaining positions get the lowest main indices not already
        /// listed. Example: hotbar length 4 and saved [3,0] give [3,0,1,2]. An empty saved hotbar
        /// gives positions mapped to 0, 1, 2 and so on.
        /// </summary>
        public override void Init(System.Collections.Generic.List<int> hotbar,
            Model.Map.Item.ItemStack[] inventory = null)
        {
            Inventory.ClearAll();
            if (inventory != null)
            {
                for (int index = 0; index < inventory.Length; ++index)
                {
                    if (index >= Inventory.MaxInventorySize)
                        Inventory.ArmorInventory[index - Inventory.MaxInventorySize] =
                            inventory[index];
                    else
                        Inventory.MainInventory[index] = inventory[index];
                }
            }

            if (hotbar.Count > 0)
            {
                int index1 =
                    UnityEngine.MathU.Min(Inventory.HotBar.Length, hotbar.Count);
                for (int index2 = 0; index2 < index1; ++index2)
                    Inventory.HotBar[index2] = hotbar[index2];
                if (hotbar.Count < Inventory.HotBar.Length)
                {
                    for (int index2 = 0;
                        index2 < Inventory.MainInventory.Length && index1 < Inventory.HotBar.Length;
                        ++index2)
                    {
                        if (!hotbar.Contains(index2))
                            Inventory.HotBar[index1++] = index2;
                    }
                }
            }
            else
            {
                for (int index = 0; index < Inventory.HotBar.Length; ++index)
                    Inventory.HotBar[index] = index;
            }
        }

        /// <summary>
        /// Takes from matching main stacks in slot order until the requested count is gone or no
        /// match is left. itemStack's own size tracks what is still to be removed. Example: a
        /// request of 10 against stacks of 4 then 8 empties the first slot and reduces the second
        /// to 2.
        /// </summary>
        public void RemoveItemStackFromInventory(Model.Map.Item.ItemStack itemStack, bool checkMetadata = true)
        {
            // An empty request removes nothing and returns at once.
            if (itemStack.IsEmpty)
                return;
            do
            {
                int firstStackIndex = GetFirstStackIndex(itemStack, checkMetadata);
                if (firstStackIndex == -1)
                    break;
                byte stackSize = itemStack.StackSize;
                Model.Map.Item.ItemStack itemStack1 = Inventory.MainInventory[firstStackIndex];
                if (stackSize >= itemStack1.StackSize)
                {
                    stackSize -= itemStack1.StackSize;
                    Inventory.MainInventory[firstStackIndex] = Model.Map.Item.ItemStack.Empty;
                    itemStack.SetStackSize(stackSize);
                }
                else
                {
                    stackSize = (byte) (itemStack1.StackSize - stackSize);
                    itemStack1.SetStackSize(stackSize);
                    itemStack.SetStackSize(0);
                }
            } while (itemStack.StackSize > 0);
        }

        protected override float GetCurrentToolDigModifier(Model.Map.Block.Block block)
        {
            return CurrentItem.GetStrengthVsBlock(block);
        }

        /// <summary>
        /// Needs a non-empty slot with the same id and damage. Damageable items only stack when the
        /// incoming damage is 0, and the total must fit the existing stack's MaxStackSize.
        /// </summary>
        private bool CanBeStackedInOccupiedSlot(Model.Map.Item.ItemStack itemStack)
        {
            for (int index = 0; index < Inventory.MainInventory.Length; ++index)
            {
                Model.Map.Item.ItemStack itemStack1 = Inventory[index];
                if (!itemStack1.IsEmpty && itemStack1.Item.Id == itemStack.Item.Id &&
                    itemStack1.ItemDamage == itemStack.ItemDamage)
                {
                    if ((!itemStack1.IsItemStackDamageable || itemStack.ItemDamage == 0) && itemStack1.IsStackable &&
                        itemStack1.StackSize + itemStack.StackSize <=
                        itemStack1.MaxStackSize)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Blocks whose material needs no tool can be harvested with anything.
        /// </summary>
        private bool CanHarvestBlock(Model.Map.Block.Block block)
        {
            return !block.Material.RequiresTool || CurrentItem.CanHarvestBlock(block);
        }

        /// <summary>
        /// Matching is delegated to IsItemEqual, with checkMetadata passed straight through.
        /// </summary>
        private int GetFirstStackIndex(Model.Map.Item.ItemStack itemStack, bool checkMetadata = true)
        {
            for (int index = 0; index < Inventory.MainInventory.Length; ++index)
            {
                if (Inventory.MainInventory[index].IsItemEqual(itemStack, checkMetadata))
                    return index;
            }

            return -1;
        }
    }
}
