/*
 * Hands out map-entity ids by atomic decrement: -2, then -3, and so on.
 */
using System.Threading;

namespace Planet.Service.Singleplayer
{
    public class MapEntityIdGenerator
    {
        private static long _mapEntityId = -1;

        public static long NextId => Interlocked.Decrement(ref _mapEntityId);
    }
}
