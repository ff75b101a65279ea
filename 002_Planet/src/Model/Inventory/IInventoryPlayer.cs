/*
 * Extends the base inventory with main, armor and private chest arrays and a hot bar held as ints.
 * NotifyInventorySlotChanged takes the same slot and stack pair that InventorySlotChanged carries.
 */
using Planet.Model.Map.Item;
using System;

namespace Planet.Model.Inventory
{
	public interface IInventoryPlayer : IInventory
	{
		event Action<int, ItemStack> InventorySlotChanged;
		ItemStack[] ArmorInventory
		{
			get;
			set;
		}
		bool ChangeableInventory
		{
			get;
		}
		int[] HotBar
		{
			get;
			set;
		}
		ItemStack[] MainInventory
		{
			get;
			set;
		}
		/// <summary>
		/// Unlike the main and armor arrays, this array has no setter.
		/// </summary>
		ItemStack[] PrivateChestInventory
		{
			get;
		}
		void NotifyInventorySlotChanged(int slot, ItemStack itemStack);
		void SetHotBarSize(int size);
	}
}
