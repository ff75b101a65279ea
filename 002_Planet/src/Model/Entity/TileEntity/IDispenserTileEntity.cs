namespace Planet.Model.Entity.TileEntity
{
	/// <summary>
	/// A dispenser: a chest of nine slots that throws its items out.
	/// </summary>
	public interface IDispenserTileEntity : IChestTileEntity
	{
	}
}
