namespace Planet.Model.Entity
{
	/// <summary>
	/// A flying fireball.
	/// </summary>
	public interface IFireballEntity : IMapEntity, IEntity
	{
	}
}
