/*
 * An indexed, read-write set of ItemStack slots with a size limit and a ClearAll reset.
 */
using Planet.Model.Map.Item;

namespace Planet.Model.Inventory
{
	public interface IInventory
	{
		ItemStack this[int index]
		{
			get;
			set;
		}
		int MaxInventorySize
		{
			get;
		}
		void ClearAll();
	}
}
