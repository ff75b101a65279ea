/*
 * Projectile movement extended with a flag for being stuck in a block.
 */
namespace Planet.Model.Entity
{
	public interface IMovingFireballComponent : IMovingProjectileEntityComponent
	{
		bool IsStuckInBlock
		{
			get;
		}
	}
}
