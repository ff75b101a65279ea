namespace Planet.Model.Entity
{
	/// <summary>
	/// Primed TNT waiting to explode.
	/// </summary>
	public interface ITNTItem : IMapEntity, IEntity
	{
	}
}
