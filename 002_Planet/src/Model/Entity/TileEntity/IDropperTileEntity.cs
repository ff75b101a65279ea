namespace Planet.Model.Entity.TileEntity
{
	/// <summary>
	/// A dropper: a dispenser that drops its items as they are.
	/// </summary>
	public interface IDropperTileEntity : IDispenserTileEntity
	{
	}
}
