/*
 * A tile entity filled as a whole through Initialize and then changed one slot at a time through
 * UpdateSlot.
 */
using Planet.Model.Map.Item;

namespace Planet.Model.Entity.TileEntity
{
	public interface IPrivateChestTileEntity : ITileEntity
	{
		void Initialize(ItemStack[] inventory);
		void UpdateSlot(ItemStack itemStack, int slot);
	}
}
