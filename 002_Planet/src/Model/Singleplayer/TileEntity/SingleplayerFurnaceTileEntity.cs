/*
 * Furnace tile entity with three slots: 0 for input, 1 for fuel and 2 for output. Each Update
 * counts down the burn time and takes one fuel item when the fire is out and a smeltable input
 * fits the output. While burning, it advances the cook time and, at 200, moves one smelting result
 * into slot 2. Inventory events report fuel start and smelt start and finish. The state event
 * fires when burning switches on or off, and on ApplyChange. Burn and cook times and non-empty
 * slots round-trip through NBT.
 */
using System;
using System.Collections.Generic;
using LibNbt.Tags;
using Planet.Controller;
using Planet.Enums;
using Planet.Model.Map.Item;
using Planet.Tools.Map;
using protocol;
using Zenject;

namespace Planet.Model.Singleplayer.TileEntity
{
    public class SingleplayerFurnaceTileEntity : SingleplayerTileEntityInventory, ITicksUpdatedTileEntity,
        ISingleplayerFurnaceTileEntity
    {
        public const int FurnaceSize = 3;
        
        private readonly ItemStack[] _furnaceContents = new ItemStack[FurnaceSize];
        private readonly IFurnaceRecipesService _furnaceRecipesService;
        private readonly IItemStackFactory _itemStackFactory;
    
        public override ItemStack this[int index]
        {
            get => _furnaceContents[index];
            set => _furnaceContents[index] = value;
        }

        /// <summary>
        /// Requires a non-empty smelting result for the input, and an output slot that is empty or
        /// holds the same item with room. The combined count must not exceed 64 or the result's
        /// MaxStackSize. For example, an output of 63 plus a result of 1 passes, and 64 plus 1
        /// fails.
        /// </summary>
        private bool CanSmelt
        {
            get
            {
                if (_furnaceContents[0].IsEmpty)
                {
                    return false;
                }

                var result = _furnaceRecipesService.GetSmeltingResult(_furnaceContents[0]);
                if (result.IsEmpty)
                {
                    return false;
                }

                if (_furnaceContents[2].IsEmpty)
                {
                    return true;
                }

                if (!_furnaceContents[2].IsItemEqual(result, true))
                {
                    return false;
                }

                var count = _furnaceContents[2].StackSize + result.StackSize;
                return count <= InventoryStackLimit && !(count > result.MaxStackSize);
            }
        }

        public event Action<ISingleplayerFurnaceTileEntity, FurnaceState> NotifyChangeInventoryTileEntity; 
        public event Action<ISingleplayerFurnaceTileEntity> NotifyChangeStateTileEntity;
    
        public override string Id => TileEntityType.Furnace.ToString();
        /// <summary>
        /// The fuel time of the last fuel item lit. FurnaceBurnTime counts down from this value.
        /// </summary>
        public int CurrentItemBurnTime { get; private set; }
        public int FurnaceBurnTime { get; private set; }
        /// <summary>
        /// Counts up from 0 towards 200 while the furnace is smelting, and returns to 0 whenever
        /// smelting stops.
        /// </summary>
        public int FurnaceCookTime { get; private set; }
        public int InventoryStackLimit => 64;
        public override ItemStack[] Inventory => _furnaceContents;
        public bool IsBurning => FurnaceBurnTime > 0;
        public override bool TicksUpdated => true;
        public override pBlockEntityType Type => pBlockEntityType.FURNACE;

        public SingleplayerFurnaceTileEntity(
            IItemStackFactory itemStackFactory, 
            IFurnaceRecipesService furnaceRecipesService)
        {
            _itemStackFactory = itemStackFactory;
            _furnaceRecipesService = furnaceRecipesService;
            // Slots start as ItemStack.Empty rather than null, so IsEmpty checks work on a fresh
            // furnace.
            for (var i = 0; i < _furnaceContents.Length; i++)
            {
                _furnaceContents[i] = ItemStack.Empty;
            }
        }
        
        public override void ApplyChange()
        {
            // Progress is dropped when an inventory change made smelting impossible, for example
            // when the input was removed. The state event is then raised in every case.
            if (!CanSmelt && FurnaceCookTime > 0)
            {
                FurnaceCookTime = 0;
            }
            
            DoNotifyChangeStateTileEntity();
        }

        public override void ReadfromNbtFile(NbtCompound tileEntityCompound)
        {
            base.ReadfromNbtFile(tileEntityCompound);
            var list = tileEntityCompound.Get<NbtList>("Items");
            // Each Items entry's Slot byte is used directly as the slot index, and RGB is read
            // only when present. Slots not listed keep their current content.
            for (var i = 0; i < list.Tags.Count; i++)
            {
                var tag = list[i].Query<NbtCompound>();
                var num = tag.Get<NbtByte>("Slot").Value;
                var id = tag.Get<NbtShort>("Id").Value;
                var count = tag.Get<NbtByte>("Count").Value;
                var damage = tag.Get<NbtShort>("Damage").Value;
                int? rgb = null;
                if (tag.Tags.Exists(t => t.Query<NbtInt>("/RGB") != null))
                {
                    rgb = tag.Get<NbtInt>("RGB").Value;
                }

                var item = _itemStackFactory.CreateItemStack(id, count, damage, rgb);
                _furnaceContents[num] = item;
            }
            FurnaceBurnTime = tileEntityCompound.Get<NbtShort>("BurnTime").Value;
            CurrentItemBurnTime = tileEntityCompound.Get<NbtShort>("CurrentItemBurnTime").Value;
            FurnaceCookTime = tileEntityCompound.Get<NbtShort>("CookTime").Value;
        }

        public override void WriteToNbtFile(NbtCompound tileEntityCompound)
        {
            base.WriteToNbtFile(tileEntityCompound);
            tileEntityCompound.Tags.Add(new NbtShort("BurnTime", (short) FurnaceBurnTime));
            tileEntityCompound.Tags.Add(new NbtShort("CurrentItemBurnTime", (short) CurrentItemBurnTime));
            tileEntityCompound.Tags.Add(new NbtShort("CookTime", (short) FurnaceCookTime));
            var nbtList = new NbtList();
            // Empty slots are not written, and the reader leaves unlisted slots as they are.
            for (var i = 0; i < _furnaceContents.Length; i++)
            {
                if (_furnaceContents[i].IsEmpty)
                {
                    continue;
                }

                var nbtCompound = new NbtCompound();
                nbtCompound.Tags.Add(new NbtByte("Slot", (byte) i));
                _furnaceContents[i].WriteToNbtFile(nbtCompound);
                nbtList.Tags.Add(nbtCompound);
            }

            tileEntityCompound.Tags.Add(new NbtList("Items", nbtList.Tags));
            
        }

        public override List<int> AddItemStack(ItemStack itemStack, byte count)
        {
            // Only fuel goes in, and only into slot 1. Null is returned for an empty stack, a
            // stack with no fuel time, or a slot 1 holding a different, non-stackable or full
            // stack.
            if (itemStack.IsEmpty || itemStack.Item.FuelTime == 0 || !IsSlotAvailable(1, itemStack))
            {
                return null;
            }
            
            var result = new List<int> {1};
            var slot = this[1];
            if (slot.IsEmpty)
            {
                // An empty slot receives a clone sized to count. Otherwise count is added to the
                // existing stack, and in both cases count is taken from the source stack.
                var newStack = itemStack.Clone();
                newStack.SetStackSize(count);
                this[1] = newStack;
            }
            else
            {
                slot.IncreaseItemCount(count);
            }
            
            itemStack.DecreaseItemCount(count);
            return result;
        }

        public void Update()
        {
            // The flag is captured before this tick changes anything, so the state event fires
            // only on a transition.
            var isBurning = FurnaceBurnTime > 0;
            if (IsBurning)
            {
                FurnaceBurnTime--;
            }
            
            // A new fuel item is taken only when the fire is out and there is something to smelt.
            // With a fuel time of 300, burning covers this call and the 299 calls after it, before
            // the count reaches 0 again.
            if (FurnaceBurnTime == 0 && CanSmelt)
            {
                FurnaceBurnTime = CurrentItemBurnTime = _furnaceContents[1].Item.FuelTime;
                if (FurnaceBurnTime > 0 && !_furnaceContents[1].IsEmpty)
                {
                    _furnaceContents[1].SetStackSize((byte)(_furnaceContents[1].StackSize - 1));
                    if (_furnaceContents[1].StackSize == 0)
                    {
                        _furnaceContents[1] = ItemStack.Empty;
                    }
                    DoNotifyChangeInventoryTileEntity(FurnaceState.FuelBurningStart);
                }
            }
            
            if (IsBurning && CanSmelt)
            {
                // ItemBurningStart fires at the start of each item's cooking, not just the first
                // one.
                if (FurnaceCookTime == 0)
                {
                    DoNotifyChangeInventoryTileEntity(FurnaceState.ItemBurningStart);
                }
                
                FurnaceCookTime++;
                // With continuous fuel and input, one item is smelted every 200 calls.
                if (FurnaceCookTime == 200)
                {
                    FurnaceCookTime = 0;
                    SmeltItem();
                    DoNotifyChangeInventoryTileEntity(FurnaceState.ItemBurningFinish);
                }
            }
            else
            {
                // Any tick without both fire and a smeltable input resets progress to zero, so
                // partial cooking is lost rather than paused.
                FurnaceCookTime = 0;
            }

            if (isBurning != (FurnaceBurnTime > 0))
            {
                DoNotifyChangeStateTileEntity();
            }
        }

        private void DoNotifyChangeInventoryTileEntity(FurnaceState furnaceState) =>
            NotifyChangeInventoryTileEntity?.Invoke(this, furnaceState);

        private void DoNotifyChangeStateTileEntity() =>
            NotifyChangeStateTileEntity?.Invoke(this);

        /// <summary>
        /// Only slot 1 can ever qualify. It must be empty, or hold the same stackable item below
        /// its MaxStackSize.
        /// </summary>
        private bool IsSlotAvailable(int slotIndex, ItemStack itemStack) =>
            slotIndex == 1 && (this[slotIndex].IsEmpty || this[slotIndex].IsItemEqual(itemStack, true) &&
                               this[slotIndex].IsStackable && this[slotIndex].StackSize < this[slotIndex].MaxStackSize);

        private void SmeltItem()
        {
            // CanSmelt is checked again because the inventory may have changed since cooking
            // began.
            if (!CanSmelt)
            {
                return;
            }
            
            // The result is cloned into an empty output or added by its stack size to a matching
            // one. Then one input item is consumed, and the input slot is emptied at zero.
            var result = _furnaceRecipesService.GetSmeltingResult(_furnaceContents[0]);
            if (_furnaceContents[2].IsEmpty)
            {
                _furnaceContents[2] = result.Clone();
            }
            else if (_furnaceContents[2].IsItemEqual(result, true))
            {
                _furnaceContents[2].IncreaseItemCount(result.StackSize);
            }

            _furnaceContents[0].DecreaseItemCount(1);
            if (_furnaceContents[0].StackSize <= 0)
            {
                _furnaceContents[0] = ItemStack.Empty;
            }
        }
    }
}
