/*
 * Uses the same nine-slot layout and Update as the dispenser. Only the reported Type differs, and
 * the base Update checks it against the incoming block entity.
 */
using Planet.Enums;
using Planet.Model.Map.Item;

namespace Planet.Model.Entity.TileEntity
{
	public class DropperTileEntity : DispenserTileEntity, IDropperTileEntity
	{
		public DropperTileEntity(IItemStackFactory itemStackFactory) : base(itemStackFactory)
		{
		}

		public override Planet.Enums.TileEntityType Type { get { return Enums.TileEntityType.Dropper; } }
	}
}
