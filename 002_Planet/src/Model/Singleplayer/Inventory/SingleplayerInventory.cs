/*
 * Wraps a player inventory controller built by a factory and exposes its main, armor and hotbar
 * arrays, so every read and write here lands directly in the controller's Inventory object. Adding
 * items first tops up a matching stack that still has room, then falls back to the first empty
 * slot, and repeats until the count runs out. A newly occupied slot may also be linked into the
 * hotbar. The NBT methods store main slots under their own index and armor slots under index plus
 * 100. An optional HotkeySlot tag records which hotbar entry points at a slot.
 */
using System.Collections.Generic;
using System.IO;
using Planet.Controller.Inventory;
using Planet.Model.Map.Item.Data;
using protocol;
using LibNbt.Tags;
using Zenjector.Interface;
using System.Linq;
using Planet.Model.Map.Block;
using Planet.Model.Map.Item;
using UnityEngine;

namespace Planet.Model.Singleplayer.Inventory
{
	public class SingleplayerInventory : ISingleplayerInventory
	{
		public string Name { get; private set; }

		private readonly IItemStackFactory _itemStackFactory;
		private readonly IPlayerInventoryController _playerInventoryController;

		public SingleplayerInventory(IItemStackFactory itemStackFactory, IGenericFactory<IPlayerInventoryController> inventoryControllerFactory, string type)
		{
			_itemStackFactory = itemStackFactory;
			// Name comes from the runtime class name, so a subclass reports its own name; the type
			// argument only selects which controller the factory builds.
			Name = GetType().Name;
			_playerInventoryController = inventoryControllerFactory.Create(type);
		}

		public ItemStack[] ArmorInventory => InventoryController.Inventory.ArmorInventory;

		public int CurrentInventorySlot
		{
			get { return InventoryController.CurrentInventorySlot; }
			// Writes go through SetCurrentInventorySlot with false as its second argument, and
			// reads come back from the controller rather than from a field here.
			set { InventoryController.SetCurrentInventorySlot(value, false); }
		}

		public ItemStack CurrentItem
		{
			// A negative slot index yields ItemStack.Empty instead of indexing the array; an index
			// at or past MainInventory.Length is not checked here.
			get { return CurrentInventorySlot >= 0 ? MainInventory[CurrentInventorySlot] : ItemStack.Empty; }
		}

		public int FirstEmptyStackIndex
		{
			get
			{
				// Linear scan from slot 0, so the lowest empty index wins; -1 means every main
				// slot is occupied.
				for (var i = 0; i < MainInventory.Length; ++i)
				{
					if (this[i].IsEmpty)
					{
						return i;
					}
				}
				return -1;
			}
		}

		public int[] HotBar => InventoryController.Inventory.HotBar;

		public IPlayerInventoryController InventoryController => _playerInventoryController;

		public ItemStack[] MainInventory => InventoryController.Inventory.MainInventory;

		/// <summary>
		/// Indexes the main inventory only; armor slots are not reachable through it.
		/// </summary>
		public ItemStack this[int index]
		{
			get { return MainInventory[index]; }
			set { MainInventory[index] = value; }
		}

		public int TotalArmorValue
		{
			get
			{
				// Sums DamageReduceAmount over armor slots whose item is an ItemArmor; empty or
				// non-armor slots add nothing, e.g. pieces worth 2, 6 and 5 give 13.
				int totalArmorValue = 0;

				for (int i = 0; i < ArmorInventory.Length; ++i)
				{
					ItemArmor itemArmor = ArmorInventory[i].Item as ItemArmor;
					if (itemArmor != null)
					{
						totalArmorValue += itemArmor.DamageReduceAmount;
					}
				}

				return totalArmorValue;
			}
		}

		public IList<IReleasable> Release()
		{
			return null;
		}

		/// <summary>
		/// Spreads count items of the given kind over the main inventory and returns the slot
		/// indices touched, in order. Unlike AddItemStackToInventory, it works from the caller's
		/// count rather than the stack size, never touches the hotbar, and returns the partial list
		/// when no slot is left.
		/// </summary>
		public List<int> AddItemStack(ItemStack itemStack, byte count)
		{
			var list = new List<int>();
			do
			{
				int index;

				// -1 means neither a matching stack with room nor an empty slot exists; the loop
				// stops and the unplaced items remain in itemStack.
				if ((index = GetAvailableIndex(itemStack)) == -1)
				{
					break;
				}

				list.Add(index);

				var tmpItemStack = MainInventory[index];
				byte packetCount;

				if (tmpItemStack.IsEmpty)
				{
					// The slot receives a clone sized to the whole remaining count rather than the
					// caller's object, which is decreased right after.
					var itemStackClone = itemStack.Clone();

					itemStackClone.SetStackSize(count);

					this[index] = itemStackClone;
					packetCount = count;
				}
				else
				{
					// The return value is taken as the number of items that actually fit into the
					// existing stack.
					packetCount = tmpItemStack.IncreaseItemCount(count);
				}

				// The source stack and the local count both shrink by the amount placed, e.g. 40
				// items with room for 20 in a matching slot leave 20 for the next pass.
				itemStack.DecreaseItemCount(packetCount);
				count -= packetCount;

			} while (count > 0);

			return list;
		}

		/// <summary>
		/// Moves the whole stack into the main inventory and returns the slots used. It returns
		/// null if the stack is empty or if space runs out partway, in which case earlier slots
		/// have already been filled.
		/// </summary>
		public List<int> AddItemStackToInventory(ItemStack itemStack)
		{
			var list = new List<int>();
			if (itemStack.IsEmpty)
			{
				return null;
			}
			var count = itemStack.StackSize;
			do
			{
				// Prefers a matching stack with room over a fresh empty slot, so partial stacks
				// are topped up first.
				var index = GetFirstAvailableStackIndex(itemStack);
				if (index == -1)
				{
					index = FirstEmptyStackIndex;
				}
				if (index == -1)
				{
					return null;
				}

				list.Add(index);

				var tmpItemStack = MainInventory[index];
				byte packetCount;

				if (tmpItemStack.IsEmpty)
				{
					var itemStackClone = itemStack.Clone();
					itemStackClone.SetStackSize(count);
					MainInventory[index] = itemStackClone;
					packetCount = count;

					// Only newly occupied slots are offered to the hotbar; topping up an existing
					// stack leaves the hotbar unchanged.
					AddInventorySlotToHotBar(index);
				}
				else
				{
					packetCount = tmpItemStack.IncreaseItemCount(count);
				}

				itemStack.DecreaseItemCount(packetCount);
				// Here the loop count is re-read from the source stack after DecreaseItemCount
				// instead of being subtracted locally.
				count = itemStack.StackSize;
			} while (count > 0);

			return list;
		}
			
		/// <summary>
		/// Blocks whose material needs no tool can always be harvested. Otherwise the held item
		/// must both report that it can harvest the block and have a strength above 1 against it.
		/// </summary>
		public bool CanHarvestBlock(Block block)
		{
			if (!block.Material.RequiresTool)
			{
				return true;
			}
			var itemStack = CurrentItem;

			if (itemStack.IsEmpty)
			{
				return false;
			}

			return itemStack.CanHarvestBlock(block) && itemStack.GetStrengthVsBlock(block) > 1f;
		}

		/// <summary>
		/// Empties both item arrays and resets the hotbar to the identity mapping, so hotbar entry
		/// i points at main slot i.
		/// </summary>
		public void Clear()
		{
			for (var i = 0; i < MainInventory.Length; i++)
			{
				MainInventory[i] = ItemStack.Empty;
			}

			for (var i = 0; i < ArmorInventory.Length; i++)
			{
				ArmorInventory[i] = ItemStack.Empty;
			}

			for(int i = 0; i < HotBar.Length; i++)
			{
				HotBar[i] = i;
			}
		}

		public void DamageArmor(int damage)
		{
			// Damage is quartered with integer division and floored at 1, e.g. 10 becomes 2 and 3
			// becomes 1, then applied to every armor piece.
			damage = Mathf.Max(1, damage / 4);

			for (var i = 0; i < ArmorInventory.Length; ++i)
			{
				if (ArmorInventory[i].Item is ItemArmor)
				{
					ArmorInventory[i].DamageItem((short) damage);
					if (ArmorInventory[i].NeedToRemove)
					{
						ArmorInventory[i] = ItemStack.Empty;
					}
				}
			}
		}

		public void DecreaseCurrentItemCount(byte size = 1)
		{
			// Acts on the currently selected main slot; once the stack reports NeedToRemove, the
			// slot is replaced with ItemStack.Empty.
			this[CurrentInventorySlot].DecreaseItemCount(size);
			if (this[CurrentInventorySlot].NeedToRemove)
			{
				this[CurrentInventorySlot] = ItemStack.Empty;
			}
		}

		public int FirstAvailableStackIndex(ItemStack itemStack)
		{
			// Delegates to the controller, which must be a SurvivalInventoryController; the cast
			// throws InvalidCastException for any other controller.
			return ((SurvivalInventoryController) _playerInventoryController).FirstAvailableStackIndex(itemStack);
		}
		public void ReadFromNbtFile(NbtList inventoryNbtCompound)
		{
			// Everything is cleared first, so slots absent from the list end up empty.
			InventoryController.Inventory.ClearAll();

			for (var i = 0; i < inventoryNbtCompound.Tags.Count; ++i)
			{
				var item = inventoryNbtCompound[i].Query<NbtCompound>("");

				var slotIndex = item.Get<NbtByte>("Slot").Value;
				var id = item.Get<NbtShort>("Id").Value;
				var count = item.Get<NbtByte>("Count").Value;
				var damage = item.Get<NbtShort>("Damage").Value;
				int? rgb = null;
				// RGB and HotkeySlot are optional tags, and their presence is checked among the
				// item's child tags before they are read.
				if (item.Tags.Exists(t => t.Query<NbtInt>("/RGB") != null))

				{
					rgb = item.Get<NbtInt>("RGB").Value;
				}

				if (item.Tags.Exists(t => t.Query<NbtByte>("/HotkeySlot") != null))
				{
					var hotkeySlotIndex = item.Get<NbtByte>("HotkeySlot").Value;
					// Hotkey indices at or past the hotbar length are ignored.
					if (hotkeySlotIndex < HotBar.Length)
					{
						HotBar[hotkeySlotIndex] = slotIndex;
					}
				}

				var itemStack = _itemStackFactory.CreateItemStack(id, count, damage, rgb);

				// Slot numbers at or above the main inventory length are treated as armor and
				// stored at slot minus 100, matching the i + 100 encoding in WriteToNbtFile.
				if (slotIndex >= MainInventory.Length)
				{
					ArmorInventory[slotIndex - 100] = itemStack;
				}
				else
				{
					MainInventory[slotIndex] = itemStack;
				}
			}
		}

		/// <summary>
		/// Like FirstAvailableStackIndex, this needs the controller to be a
		/// SurvivalInventoryController.
		/// </summary>
		public void RemoveItemStackFromInventory(ItemStack itemStack, bool checkMetadata = true)
		{
			((SurvivalInventoryController) _playerInventoryController).RemoveItemStackFromInventory(itemStack, checkMetadata);
		}

		/// <summary>
		/// Appends one compound for each main slot that is occupied or referenced by the hotbar, so
		/// an empty hotbar-linked slot is still written along with its HotkeySlot. It then appends
		/// one compound for each occupied armor slot with Slot offset by 100, and returns the same
		/// list it was given.
		/// </summary>
		public List<NbtTag> WriteToNbtFile(List<NbtTag> nbtList)
		{
			for (var i = 0; i < _playerInventoryController.Inventory.MainInventory.Length; ++i)
			{
				if (!_playerInventoryController.Inventory.MainInventory[i].IsEmpty
				    || _playerInventoryController.Inventory.HotBar.Contains(i))
				{
					var nbtListItem = new NbtCompound();
					nbtListItem.Tags.Add(new NbtByte("Slot", (byte) i));

					// Only the first hotbar entry pointing at this slot is recorded.
					for (int j = 0; j < _playerInventoryController.Inventory.HotBar.Length; j++)
					{
						if (_playerInventoryController.Inventory.HotBar[j] == i)
						{
							nbtListItem.Tags.Add(new NbtByte("HotkeySlot", (byte)j));
							break;
						}
					}

					_playerInventoryController.Inventory.MainInventory[i].WriteToNbtFile(nbtListItem);
					nbtList.Add(nbtListItem);
				}
			}

			for (var i = 0; i < _playerInventoryController.Inventory.ArmorInventory.Length; ++i)
			{
				if (!_playerInventoryController.Inventory.ArmorInventory[i].IsEmpty)
				{
					var nbtListItem = new NbtCompound();
					nbtListItem.Tags.Add(new NbtByte("Slot", (byte)(i + 100)));
					_playerInventoryController.Inventory.ArmorInventory[i].WriteToNbtFile(nbtListItem);
					nbtList.Add(nbtListItem);
				}
			}

			return nbtList;
		}

		/// <summary>
		/// Returns early if the hotbar already references the slot. Otherwise it redirects the
		/// first hotbar entry whose main slot is empty, and leaves the hotbar unchanged if none is
		/// empty.
		/// </summary>
		void AddInventorySlotToHotBar(int slot)
		{
			var containsInventorySlot = false;
			//check that inventory slot already not in hotbar slot
			for (int i = 0; i < HotBar.Length; i++)
			{
				if (HotBar[i] == slot)
				{
					containsInventorySlot = true;
					break;
				}
			}
			if (containsInventorySlot)
			{
				return;
			}
			//add inventory slot to hotbar slot
			for (int i = 0; i < HotBar.Length; i++)
			{
				if (MainInventory[HotBar[i]].IsEmpty)
				{
					HotBar[i] = slot;
					return;
				}
			}
		}

		private int GetAvailableIndex(ItemStack itemStack)
		{
			var index = GetFirstAvailableStackIndex(itemStack);
			if (index == -1)
			{
				return FirstEmptyStackIndex;
			}
			return index;
		}

		/// <summary>
		/// Finds the first slot holding the same item id and damage whose stack is stackable and
		/// below its max size. A damageable stack matches only when the incoming stack's damage is
		/// 0.
		/// </summary>
		private int GetFirstAvailableStackIndex(ItemStack itemStack)
		{
			for (var i = 0; i < MainInventory.Length; ++i)
			{
				var stackInSlot = this[i];

				if (stackInSlot.Item.Id == itemStack.Item.Id && stackInSlot.ItemDamage == itemStack.ItemDamage)
				{
					if (!stackInSlot.IsItemStackDamageable
					    || itemStack.ItemDamage == 0)
					{
						if (stackInSlot.IsStackable
						    && stackInSlot.StackSize < stackInSlot.MaxStackSize)
						{
							return i;
						}
					}
				}
			}
			return -1;
		}
	}
}
