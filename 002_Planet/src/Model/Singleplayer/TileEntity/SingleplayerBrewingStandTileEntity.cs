/*
 * Models a brewing stand with five slots: slot 0 holds the ingredient, slots 1–3 hold potions, and
 * slot 4 holds fuel. Update runs once per tick. CanBrew gates each step, and reading BrewingCount
 * may use up one fuel item to refill the counter. Progress counts up to 200, then each filled
 * potion slot is replaced by its recipe result and one ingredient is used. ApplyChange, the NBT
 * read/write pair and AddItemStack share the same slot array.
 */
using System.Collections.Generic;
using LibNbt.Tags;
using Planet.Enums;
using Planet.Controller;
using Planet.Model.Map.Item;
using Planet.Model.Singleplayer.Entity;
using Planet.Service.Network;
using protocol;
using UnityEngine;
using Zenject;

namespace Planet.Model.Singleplayer.TileEntity
{
    public class SingleplayerBrewingStandTileEntity : SingleplayerTileEntityInventory, ISingleplayerBrewingStandTileEntity, ITicksUpdatedTileEntity
    {
        /// <summary>
        /// One fuel item refills the counter by this amount, and each brew started takes one unit.
        /// So one fuel item pays for 10 brews.
        /// </summary>
        public const float BrewingFuelCount = 10;

        public const int BrewingSize = 5;

        /// <summary>
        /// Slot layout: 0 is the ingredient, 1–3 are potions, 4 is fuel. The constructor fills
        /// every slot with ItemStack.Empty, so the slots are not null after construction.
        /// </summary>
        private readonly ItemStack[] _brewingContents = new ItemStack[BrewingSize];

        private readonly IBrewingRecipesService _brewingRecipesService;

        private readonly IItemStackFactory _itemStackFactory;

        private int _brewingCount;

        public SingleplayerBrewingStandTileEntity(IBrewingRecipesService brewingRecipesService, IItemStackFactory itemStackFactory)
        {
            _brewingRecipesService = brewingRecipesService;
            _itemStackFactory = itemStackFactory;
            for (int i = 0; i < _brewingContents.Length; i++)
            {
                _brewingContents[i] = ItemStack.Empty;
            }
        }

        public override ItemStack this[int index]
        {
            get
            {
                return _brewingContents[index];
            }
            set
            {
                _brewingContents[index] = value;
            }
        }

        public override string Id
        {
            get
            {
                return TileEntityType.Brewing.ToString();
            }
        }

        /// <summary>
        /// The getter has a side effect. When the counter is 0 and slot 4 holds fuel, it takes one
        /// fuel item and resets the counter to 10. For example, a fuel stack of 2 with a counter of
        /// 0 becomes a stack of 1 with a counter of 10. A fuel stack of 1 is replaced by Empty.
        /// </summary>
        public int BrewingCount
        {
            get
            {
                if (_brewingCount == 0 && !_brewingContents[4].IsEmpty)
                {
                    _brewingCount = (int)BrewingFuelCount;
                    if (!_brewingContents[4].IsEmpty)
                    {
                        _brewingContents[4].SetStackSize((byte)(_brewingContents[4].StackSize - 1));
                        if (_brewingContents[4].StackSize == 0)
                        {
                            _brewingContents[4] = ItemStack.Empty;
                        }
                    }
                }
                return _brewingCount;
            }
            protected set
            {
                _brewingCount = value;
            }
        }

        /// <summary>
        /// Returns a fraction from 0 to 1, for example 7 / 10 = 0.7. Reading it goes through
        /// BrewingCount, so it can also take in fuel.
        /// </summary>
        public float BrewingFuelLevel
        {
            get
            {
                return BrewingCount / BrewingFuelCount;
            }
        }

        public int BrewingProgress { get; protected set; }

        public override ItemStack[] Inventory
        {
            get
            {
                return _brewingContents;
            }
        }

        public override bool TicksUpdated
        {
            get
            {
                return true;
            }
        }

        public override pBlockEntityType Type
        {
            get
            {
                return pBlockEntityType.BREWING_STAND;
            }
        }

        /// <summary>
        /// If the slots change so that no recipe fits, for example the ingredient is removed, a
        /// brew in progress is cancelled. The fuel unit already paid for that brew is not returned.
        /// </summary>
        public override void ApplyChange()
        {
            if (BrewingProgress > 0 && !CanBrew())
            {
                BrewingProgress = 0;
            }
            DoNotifyUpdateTileEntity(this);
        }

        public override void ReadfromNbtFile(NbtCompound tileEntityCompound)
        {
            base.ReadfromNbtFile(tileEntityCompound);

            // Each entry in Items stores Slot, Id, Count and Damage, and may store RGB. Slot is
            // used directly as the array index.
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
                _brewingContents[slot] = itemStack;
            }

            // The counter is restored straight into the field, bypassing the getter so that
            // loading does not take in fuel.
            _brewingCount = tileEntityCompound.Get<NbtShort>("BrewingCount").Value;
            BrewingProgress = tileEntityCompound.Get<NbtShort>("BrewingProgress").Value;
        }

        public override void WriteToNbtFile(NbtCompound tileEntityCompound)
        {
            base.WriteToNbtFile(tileEntityCompound);

            // The counters are stored as shorts, which is enough because progress stays below 200
            // and the fuel counter never goes above 10.
            tileEntityCompound.Tags.Add(new NbtShort("BrewingCount", (short)_brewingCount));
            tileEntityCompound.Tags.Add(new NbtShort("BrewingProgress", (short)BrewingProgress));

            // Only non-empty slots are written, so on load any slot missing from the list keeps
            // the Empty value set by the constructor.
            NbtList itemsList = new NbtList();
            for (int i = 0; i < _brewingContents.Length; i++)
            {
                if (!_brewingContents[i].IsEmpty)
                {
                    var compound = new NbtCompound();
                    compound.Tags.Add(new NbtByte("Slot", (byte)i));
                    _brewingContents[i].WriteToNbtFile(compound);
                    itemsList.Tags.Add(compound);
                }
            }
            tileEntityCompound.Tags.Add(new NbtList("Items", itemsList.Tags, NbtTagType.Compound));
        }

        /// <summary>
        /// Puts the stack into exactly one slot, chosen by item kind: ingredients go to 0, item id
        /// 377 goes to 4, and potions go to the first free slot among 1–3. Returns null when the
        /// stack is empty or no slot fits. Otherwise it returns a one-element list with the chosen
        /// index.
        /// </summary>
        public override List<int> AddItemStack(ItemStack itemStack, byte count)
        {
            if (itemStack.IsEmpty)
            {
                return null;
            }
            int newIndex = -1;
            if (itemStack.Item.IsIngredient(itemStack.ItemDamage) && IsSlotAvailable(0, itemStack))
            {
                newIndex = 0;
            }
            else if (itemStack.Item.Id == 377 && IsSlotAvailable(4, itemStack))
            {
                newIndex = 4;
            }
            else if (itemStack.Item.ItemCategory == ItemCategory.Potions)
            {
                for (int i = 1; i <= 3; i++)
                {
                    if (IsSlotAvailable(i, itemStack))
                    {
                        newIndex = i;
                        break;
                    }
                }
            }
            if (newIndex == -1)
            {
                return null;
            }
            List<int> result = new List<int> { newIndex };

            ItemStack stackAtNewIndex = this[newIndex];
            if (stackAtNewIndex.IsEmpty)
            {
                // An empty slot takes the whole requested count as a copy of the stack.
                ItemStack stackClone = itemStack.Clone();
                stackClone.SetStackSize(count);
                this[newIndex] = stackClone;
            }
            else
            {
                // An existing stack takes only what fits, for example count 10 into a stack of 60
                // of 64 adds 4. The source is then reduced by that smaller amount.
                count = (byte)Mathf.Min(count, stackAtNewIndex.MaxStackSize - stackAtNewIndex.StackSize);
                stackAtNewIndex.IncreaseItemCount(count);
            }

            itemStack.DecreaseItemCount(count);

            return result;
        }

        /// <summary>
        /// Ticks in two phases. The first tick of a brew charges one fuel unit and moves progress
        /// from 0 to 1. Later ticks advance progress until it reaches 200.
        /// </summary>
        public void Update()
        {
            if (CanBrew())
            {
                if (BrewingProgress == 0)
                {
                    // The CanBrew call above already read BrewingCount while progress was 0, so
                    // any refuel has happened before this decrement.
                    BrewingCount--;
                    BrewingProgress++;
                    DoNotifyUpdateTileEntity(this);
                    return;
                }

                BrewingProgress++;
                if (BrewingProgress == 200)
                {
                    BrewingProgress = 0;
                    // A potion slot with no recipe result keeps its stack unchanged. Only one
                    // ingredient is used per finished brew, however many slots were converted.
                    for (int i = 1; i <= 3; i++)
                    {
                        if (!_brewingContents[i].IsEmpty)
                        {
                            ItemStack result = _brewingRecipesService.GetBrewingResult(_brewingContents[0], _brewingContents[i]);
                            if (!result.IsEmpty)
                            {
                                _brewingContents[i] = result;
                            }
                        }
                    }

                    _brewingContents[0].DecreaseItemCount(1);

                    if (_brewingContents[0].StackSize <= 0)
                    {
                        _brewingContents[0] = ItemStack.Empty;
                    }
                    DoNotifyUpdateTileEntity(this);
                }
            }
        }

        protected bool CanBrew()
        {
            // Before a brew starts, BrewingCount is read first, so an empty counter pulls in fuel
            // here before the check. A brew already paid for is not charged again.
            if ((BrewingProgress == 0 && BrewingCount <= 0) || _brewingContents[0].IsEmpty)
            {
                return false;
            }

            // Brewing can go ahead if at least one of potion slots 1–3 has a valid recipe with the
            // current ingredient.
            for (int i = 1; i <= 3; i++)
            {
                if (_brewingRecipesService.CheckBrewingPossible(_brewingContents[0], _brewingContents[i]))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// An empty slot always accepts the stack. An occupied slot 0 or 4 accepts it only if the
        /// item matches, can stack and is below its maximum. An occupied potion slot never accepts
        /// a stack.
        /// </summary>
        private bool IsSlotAvailable(int slotIndex, ItemStack itemStack)
        {
            if (slotIndex < 0 || slotIndex >= BrewingSize)
            {
                return false;
            }
            if (!this[slotIndex].IsEmpty)
            {
                if (slotIndex == 0 || slotIndex == 4)
                {
                    if (this[slotIndex].IsItemEqual(itemStack, true) && this[slotIndex].IsStackable)
                    {
                        return this[slotIndex].StackSize < this[slotIndex].MaxStackSize;
                    }
                }
                return false;
            }
            return true;
        }
    }
}
