/*
 * Base for block-attached containers. It owns the slot array, validates and positions incoming
 * block entities, and broadcasts slot changes. Subclasses override Update to call the base first,
 * fill Contents, and then call NotifyAllSlotsUpdated.
 */
using Planet.Enums;
using Planet.Model.Network.Protobuf.Elements;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using protocol;
using System;
using Planet.Model.Map.Item;

namespace Planet.Model.Entity.TileEntity
{
	public abstract class TileEntity : ITileEntity
	{
		public event Action<ItemStack, int> SlotUpdated;

		protected abstract int InventorySize { get; }

		public abstract TileEntityType Type { get; }

		protected TileEntity()
		{
			// Calls the abstract InventorySize before the subclass constructor body runs, so
			// overrides must return a constant.
			Contents = new ItemStack[InventorySize];
		}

		public ItemStack this[int index]
		{
			get { return Contents[index]; }
		}

		public Vector3i BlockPosition { get; private set; }

		public Vector2i ChunkPosition { get; private set; }

		protected ItemStack[] Contents { get; private set; }

		public virtual void Update(pBlockEntity blockEntity)
		{
			if (blockEntity.type.ToTileEntityType() != Type)
			{
				// A mismatched type throws before any state changes.
				throw new Exception(string.Format("Incorrect type of block entity for parsing [Type: {0}; blockEntity.type: {1}", Type, blockEntity.type));
			}

			// The chunk position takes x and z, and the block position is decoded from
			// block_index.
			ChunkPosition = new Vector2i(blockEntity.chunk_position.x, blockEntity.chunk_position.z);
			BlockPosition = TDLBlockParser.ExtractPosition(blockEntity.block_index);
		}

		protected void NotifyAllSlotsUpdated()
		{
			for (int i = 0; i < Contents.Length; i++)
			{
				OnNotifySlotUpdated(i);
			}
		}

		private void OnNotifySlotUpdated(int slot)
		{
			// With no subscribers, nothing happens.
			if (SlotUpdated != null)
			{
				SlotUpdated.Invoke(Contents[slot], slot);
			}
		}
	}
}
