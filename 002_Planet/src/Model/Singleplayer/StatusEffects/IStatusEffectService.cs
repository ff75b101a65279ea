/*
 * Releasable service that maps item id and metadata to a status effect type, optionally reversed,
 * and fetches that effect's data.
 */
using protocol;
using Zenjector.Interface;

namespace Planet.Model.Singleplayer.StatusEffects
{
    public interface IStatusEffectService : IReleasable
    {
        StatusEffectData GetEffectData (pStatusEffectType effectType, int id, int metadata = 0);
        pStatusEffectType GetEffectType (int id, int metadata = 0, bool isReverse = false);
    }
}
