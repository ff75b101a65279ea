/*
 * Declares a service started with a survival flag that then performs explosions from a source
 * entity with a float power.
 */
using Planet.Model.Singleplayer.Entity;
using Zenjector.Interface;

namespace Planet.Service.Singleplayer
{
    public interface IExplosionService : IReleasable
    {
        void DoExplosion(ISingleplayerEntity explosionSource, float power);
        void Start(bool isSurvival);
    }
}
