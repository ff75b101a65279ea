namespace Planet.Service.Collision
{
	/// <summary>
	/// Common contract of the collision entity services; the queries themselves live in the
	/// multiplayer and single-player interfaces, which differ in how the entity pool is keyed.
	/// </summary>
	public interface ICollisionEntityServiceBase
	{
	}
}
