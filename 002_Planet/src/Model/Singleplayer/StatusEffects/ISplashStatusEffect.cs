/*
 * Status effect applied by a splash, given metadata and a float distance.
 */
using Planet.Model.Singleplayer.Entity;
using protocol;
using Zenjector.Interface;

namespace Planet.Model.Singleplayer.StatusEffects
{
    public interface ISplashStatusEffect : IStatusEffect
    {
        void ApplySplash(int metadata, float distance);
    }
}
