namespace Planet.Model.Entity
{
	/// <summary>
	/// A scorpion, as the views see it.
	/// </summary>
	public interface IScorpionMob : IMobEntity, ILivingMapEntity, IMapEntity, IEntity
	{
	}
}
