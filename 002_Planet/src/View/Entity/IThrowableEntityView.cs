/*
 * Adds a particle-playing call to the projectile entity view contract.
 */
namespace Planet.View.Entity
{
    public interface IThrowableEntityView : IProjectileEntityView
    {
        void PlayParticle();
    }
}
