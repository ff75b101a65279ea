/*
 * Compares MobType values directly and hashes each one by its underlying integer; it serves as the
 * key comparer for the mob audio dictionaries.
 */
using System.Collections.Generic;
using Planet.Enums;

namespace Planet.Model.Audio
{
    internal class MobTypeComparer : IEqualityComparer<MobType>
    {
        public bool Equals(MobType x, MobType y)
        {
            return x == y;
        }

        public int GetHashCode(MobType obj)
        {
            return (int)obj;
        }
    }
}
