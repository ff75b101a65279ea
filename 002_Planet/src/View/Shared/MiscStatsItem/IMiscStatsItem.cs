/*
 * Pooled stats entry set up with a type plus start and end ticks, and refreshed by Update with the
 * current tick.
 */
using Planet.Enums.View;
using Planet.Tools.Pool;
using Planet.View.Game.Shared;
using Zenjector.Interface;

namespace Planet.View.Shared.MiscStatsItem
{
    public interface IMiscStatsItem : IRuntimeInstantiatedItem, IPoolable
    {
        void Initialize(ITransform parent, MiscStatsType type, long initializationTick, long tillTick);
        void Update(long currentTick);
    }
}
