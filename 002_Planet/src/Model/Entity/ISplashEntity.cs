namespace Planet.Model.Entity
{
	/// <summary>
	/// A thrown splash potion.
	/// </summary>
	public interface ISplashEntity : IMapEntity, IEntity
	{
	}
}
