namespace Planet.Model.Entity
{
	/// <summary>
	/// A witch, as the views see it.
	/// </summary>
	public interface IWitchMob : IMobEntity, ILivingMapEntity, IMapEntity, IEntity
	{
	}
}
