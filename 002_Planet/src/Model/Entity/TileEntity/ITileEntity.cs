/*
 * Base for entities bound to a block. It exposes slots read by index, a block and chunk position
 * and a type. Update takes a protocol pBlockEntity, and SlotUpdated reports a changed stack with
 * its slot index.
 */
using System;
using Planet.Enums;
using Planet.Model.Map.Item;
using Planet.Tools.Map;
using protocol;

namespace Planet.Model.Entity.TileEntity
{
	public interface ITileEntity
	{
		event Action<ItemStack, int> SlotUpdated;
		ItemStack this[int index]
		{
			get;
		}
		Vector3i BlockPosition
		{
			get;
		}
		Vector2i ChunkPosition
		{
			get;
		}
		TileEntityType Type
		{
			get;
		}
		void Update(pBlockEntity blockEntity);
	}
}
