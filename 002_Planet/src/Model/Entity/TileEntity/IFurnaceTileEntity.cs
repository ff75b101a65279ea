/*
 * A tile entity with settable source and result stacks. Two FurnaceProcess values track fuel
 * burning and item burning progress.
 */
using Planet.Model.Map.Item;

namespace Planet.Model.Entity.TileEntity
{
	public interface IFurnaceTileEntity : ITileEntity
	{
		FurnaceProcess FuelBurningProcess
		{
			get;
		}
		FurnaceProcess ItemBurningProcess
		{
			get;
		}
		ItemStack Result
		{
			get;
			set;
		}
		ItemStack Source
		{
			get;
			set;
		}
	}
}
