/*
 * Holds a chest's item slots, fills them from a network block entity, then reports every slot
 * through SlotUpdated. Subclasses change the slot count by overriding InventorySize.
 */
using Planet.Enums;
using Planet.Model.Map.Item;
using protocol;

namespace Planet.Model.Entity.TileEntity
{
	public class ChestTileEntity : TileEntity, IChestTileEntity
	{
		public const int ChestSize = 27;

		private readonly IItemStackFactory _itemStackFactory;

		protected override int InventorySize { get { return ChestSize; } }

		public ChestTileEntity(IItemStackFactory itemStackFactory)
		{
			_itemStackFactory = itemStackFactory;
		}

		public override Planet.Enums.TileEntityType Type { get { return Enums.TileEntityType.Chest; } }

		public override void Update(pBlockEntity blockEntity)
		{
			base.Update(blockEntity);

			if (blockEntity.inventory != null)
			{
				var tmpTEitems = blockEntity.inventory.item_stacks;
				// The loop is bounded by InventorySize, so subclasses with fewer slots copy fewer
				// stacks. Unlike the furnace and brewing stand, NONE entries also go through the
				// factory, together with the rgb value.
				for (int i = 0; i < InventorySize && i < tmpTEitems.Count; i++)
				{
					Contents[i] = _itemStackFactory.CreateItemStack(tmpTEitems[i].item.type, (byte)tmpTEitems[i].size, tmpTEitems[i].item.metadata, tmpTEitems[i].item.rgb);
				}
			}
			NotifyAllSlotsUpdated();
		}
	}
}
