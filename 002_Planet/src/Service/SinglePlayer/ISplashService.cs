/*
 * Applies the effect of a single-player splash potion entity.
 */
using Planet.Model.Singleplayer.Entity;
using Zenjector.Interface;

namespace Planet.Service.Singleplayer
{
    public interface ISplashService : IReleasable
    {
        void Apply(ISingleplayerSplashPotion potion);
    }
}
