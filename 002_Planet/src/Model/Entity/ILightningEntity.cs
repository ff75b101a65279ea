namespace Planet.Model.Entity
{
	/// <summary>
	/// A lightning strike in the world.
	/// </summary>
	public interface ILightningEntity : IMapEntity, IEntity
	{
	}
}
