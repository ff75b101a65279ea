namespace Planet.Model.Entity
{
	/// <summary>
	/// A baby zombie: a zombie with a child body.
	/// </summary>
	public interface IZombieBabyMob : IZombieMob, IMobEntity, ILivingMapEntity, IMapEntity, IEntity
	{
	}
}
