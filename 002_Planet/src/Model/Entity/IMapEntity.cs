namespace Planet.Model.Entity
{
	/// <summary>
	/// An entity placed on a map; the map-side views hold their model through it.
	/// </summary>
	public interface IMapEntity : IEntity
	{
	}
}
