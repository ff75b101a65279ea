namespace Planet.Model.Entity
{
	/// <summary>
	/// The mover of a fishing hook: a projectile mover that floats on water.
	/// </summary>
	public interface IMovingFishingHookComponent : IMovingProjectileEntityComponent
	{
	}
}
