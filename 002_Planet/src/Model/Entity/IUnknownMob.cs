namespace Planet.Model.Entity
{
	/// <summary>
	/// A mob of a type this client does not know; it is shown with a stand-in body.
	/// </summary>
	public interface IUnknownMob : IMobEntity, ILivingMapEntity, IMapEntity, IEntity
	{
	}
}
