/*
 * Holds a furnace's three item slots and two timers, one for the item being smelted and one for
 * fuel, refreshed from a network block entity. Update lets the base check type and position,
 * copies the slots, initializes whichever timers were sent, and then raises SlotUpdated for every
 * slot. Source and Result name slots 0 and 2.
 */
using Planet.Enums;
using Planet.Model.Map.Item;
using protocol;
using System.Collections.Generic;

namespace Planet.Model.Entity.TileEntity
{
	public class FurnaceTileEntity : TileEntity, IFurnaceTileEntity
	{
		public const int FurnaceSize = 3;

		private readonly IItemStackFactory _itemStackFactory;

		protected override int InventorySize { get { return FurnaceSize; } }

		public FurnaceTileEntity(IItemStackFactory itemStackFactory)
		{
			_itemStackFactory = itemStackFactory;
			ItemBurningProcess = new FurnaceProcess();
			FuelBurningProcess = new FurnaceProcess();
		}

		public FurnaceProcess FuelBurningProcess { get; private set; }

		public FurnaceProcess ItemBurningProcess { get; private set; }

		/// <summary>
		/// Maps to slot 2. Slot 1 has no named accessor here.
		/// </summary>
		public ItemStack Result
		{
			get { return Contents[2]; }
			set { Contents[2] = value; }
		}

		public ItemStack Source
		{
			get { return Contents[0]; }
			set { Contents[0] = value; }
		}

		public override Planet.Enums.TileEntityType Type { get { return Enums.TileEntityType.Furnace; } }

		public override void Update(pBlockEntity blockEntity)
		{
			base.Update(blockEntity);

			if (blockEntity.inventory != null)
			{
				List<pItemStack> tmpTEitems = blockEntity.inventory.item_stacks;
				// Walks from the last shared index down to 0. NONE entries become ItemStack.Empty,
				// and slots past the end of the incoming list keep their old stacks.
				for (int i = System.Math.Min(tmpTEitems.Count, Contents.Length) - 1; i >= 0; i--)
				{
					if (tmpTEitems[i].item.type != ItemType.NONE)
					{
						// Size is cast to byte, so values above 255 wrap.
						Contents[i] = _itemStackFactory.CreateItemStack(tmpTEitems[i].item.type, (byte)tmpTEitems[i].size, tmpTEitems[i].item.metadata);
					}
					else
					{
						Contents[i] = Planet.Model.Map.Item.ItemStack.Empty;
					}
				}
			}

			// Unlike the brewing stand, the timers are read even when the inventory is absent. A
			// timer that was not sent keeps its previous state.
			if (blockEntity.furnace.item_burning_timer != null)
			{
				ItemBurningProcess.Initialize(blockEntity.furnace.item_burning_timer.is_active, blockEntity.furnace.item_burning_timer.start_time, blockEntity.furnace.item_burning_timer.end_time);
			}

			if (blockEntity.furnace.fuel_burning_timer != null)
			{
				FuelBurningProcess.Initialize(blockEntity.furnace.fuel_burning_timer.is_active, blockEntity.furnace.fuel_burning_timer.start_time, blockEntity.furnace.fuel_burning_timer.end_time);
			}

			NotifyAllSlotsUpdated();
		}
	}
}
