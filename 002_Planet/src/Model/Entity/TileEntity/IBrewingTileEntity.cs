/*
 * A tile entity reporting brewing progress as a FurnaceProcess, along with fuel burn progress and
 * an active flag.
 */
namespace Planet.Model.Entity.TileEntity
{
	public interface IBrewingTileEntity : ITileEntity
	{
		FurnaceProcess BrewingProcess
		{
			get;
		}
		float FuelBurningProcess
		{
			get;
		}
		bool IsBurningActive
		{
			get;
		}
	}
}
