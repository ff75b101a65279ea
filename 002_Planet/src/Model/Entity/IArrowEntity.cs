namespace Planet.Model.Entity
{
	/// <summary>
	/// An arrow flying or stuck in the world.
	/// </summary>
	public interface IArrowEntity : IMapEntity, IEntity
	{
	}
}
