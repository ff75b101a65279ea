namespace Planet.Model.Entity
{
	/// <summary>
	/// A magma cube: a slime of the nether.
	/// </summary>
	public interface IMagmaCubeMob : ISlimeMob, IMobEntity, ILivingMapEntity, IMapEntity, IEntity
	{
	}
}
