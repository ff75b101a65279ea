/*
 * Holds a brewing stand's five item slots, its brewing timer and its fuel level, refreshed from a
 * network block entity. Update runs the base type and position checks, copies the slots, timer and
 * fuel, then raises SlotUpdated for every slot.
 */
using Planet.Enums;
using Planet.Model.Map.Item;
using protocol;
using System.Collections.Generic;

namespace Planet.Model.Entity.TileEntity
{
	public class BrewingTileEntity : TileEntity, IBrewingTileEntity
	{
		public const int BrewingSize = 5;

		private readonly IItemStackFactory _itemStackFactory;

		protected override int InventorySize { get { return BrewingSize; } }

		public BrewingTileEntity(IItemStackFactory itemStackFactory)
		{
			_itemStackFactory = itemStackFactory;
			BrewingProcess = new FurnaceProcess();
		}

		public FurnaceProcess BrewingProcess { get; private set; }

		public float FuelBurningProcess { get; private set; }

		public bool IsBurningActive { get; private set; }

		public override Planet.Enums.TileEntityType Type { get { return Enums.TileEntityType.Brewing; } }

		public override void Update(pBlockEntity blockEntity)
		{
			base.Update(blockEntity);

			if (blockEntity.inventory != null)
			{
				List<pItemStack> tmpTEitems = blockEntity.inventory.item_stacks;
				// Copies up to min(incoming count, 5) slots. Slots past the end of the incoming
				// list keep their previous stacks.
				for (int i = 0; i < tmpTEitems.Count && i < Contents.Length; i++)
				{
					if (tmpTEitems[i].item.type == ItemType.NONE)
					{
						Contents[i] = Planet.Model.Map.Item.ItemStack.Empty;
					}
					else
					{
						// Size is cast to byte, so a value over 255 wraps in unchecked code, e.g.
						// 300 becomes 44.
						Contents[i] = _itemStackFactory.CreateItemStack(tmpTEitems[i].item.type, (byte)tmpTEitems[i].size, tmpTEitems[i].item.metadata);
					}
				}

				// Timer and fuel are read only inside the inventory check, so a message without an
				// inventory leaves them unchanged.
				if (blockEntity.brewing_stand.brewing_timer != null)
				{
					BrewingProcess.Initialize(blockEntity.brewing_stand.brewing_timer.is_active, blockEntity.brewing_stand.brewing_timer.start_time, blockEntity.brewing_stand.brewing_timer.end_time);
				}

				// Fuel is updated only when the field was sent, and any level above zero marks
				// burning as active.
				if (blockEntity.brewing_stand.fuel_levelSpecified)
				{
					FuelBurningProcess = blockEntity.brewing_stand.fuel_level;
					IsBurningActive = blockEntity.brewing_stand.fuel_level > 0.0f;
				}
			}

			// Fires for all five slots even when nothing was copied.
			NotifyAllSlotsUpdated();
		}
	}
}
