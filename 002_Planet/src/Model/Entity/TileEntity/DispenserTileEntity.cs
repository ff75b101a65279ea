/*
 * A chest variant with nine slots and its own tile entity type. The inherited Update copies at
 * most nine incoming stacks.
 */
using Planet.Enums;
using Planet.Model.Map.Item;

namespace Planet.Model.Entity.TileEntity
{
	public class DispenserTileEntity : ChestTileEntity, IDispenserTileEntity
	{
		public const int DispenserSize = 9;

		/// <summary>
		/// The base constructor reads this value to size Contents, so it must not depend on
		/// instance state.
		/// </summary>
		protected override int InventorySize { get { return DispenserSize; } }

		public DispenserTileEntity(IItemStackFactory itemStackFactory) : base(itemStackFactory)
		{
		}

		public override Planet.Enums.TileEntityType Type { get { return Enums.TileEntityType.Dispenser; } }
	}
}
