namespace Planet.Model.Entity.TileEntity
{
	/// <summary>
	/// A chest with its twenty-seven slots.
	/// </summary>
	public interface IChestTileEntity : ITileEntity
	{
	}
}
