/*
 * Immutable description of one possible loot drop: the item, a chance value and a minimum and
 * maximum stack size. The shorter constructors fill omitted values with defaults, and equality
 * compares the chance with a small tolerance.
 */
using System;

namespace Planet.Model.Singleplayer
{
    public struct Drop : IEquatable<Drop>
    {
        public readonly ItemKey ItemKey;
        public readonly float Chance;
        public readonly int MinStackSize;
        public readonly int MaxStackSize;

        public Drop(ItemKey itemKey, float chance, int minStackSize, int maxStackSize)
        {
            ItemKey = itemKey;
            Chance = chance;
            MinStackSize = minStackSize;
            MaxStackSize = maxStackSize;
        }

        /// <summary>
        /// Overloads that omit the minimum set it to 1, and the two shortest also fix the maximum
        /// at 1.
        /// </summary>
        public Drop(ItemKey itemKey, float chance, int maxStackSize)
        {
            ItemKey = itemKey;
            Chance = chance;
            MinStackSize = 1;
            MaxStackSize = maxStackSize;
        }

        /// <summary>
        /// One item dropped with the given chance.
        /// </summary>
        public Drop(ItemKey itemKey, float dropChance)
        {
            ItemKey = itemKey;
            Chance = dropChance;
            MinStackSize = 1;
            MaxStackSize = 1;
        }

        public Drop(ItemKey itemKey)
        {
            ItemKey = itemKey;
            Chance = 3f;
            MinStackSize = 1;
            MaxStackSize = 1;
        }

        public bool Equals(Drop other)
        {
            // Chance is compared within 0.000001, so drops whose float chances differ only by
            // rounding still count as equal; the item key and both stack sizes must match exactly.
            return ItemKey.Equals(other.ItemKey) && Math.Abs(Chance - other.Chance) < 0.000001f &&
                   MinStackSize == other.MinStackSize && MaxStackSize == other.MaxStackSize;
        }
    }
}
