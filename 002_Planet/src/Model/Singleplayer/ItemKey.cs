/*
 * Value key that identifies an item by Id plus a Metadata variant; two keys are equal only when
 * both parts match.
 */
using System;

namespace Planet.Model.Singleplayer
{
    public struct ItemKey : IEquatable<ItemKey>
    {
        public readonly int Id;
        public readonly int Metadata;

        public ItemKey(int id, int metadata = 0)
        {
            Id = id;
            Metadata = metadata;
        }

        public bool Equals(ItemKey other)
        {
            return Id == other.Id && Metadata == other.Metadata;
        }

        public override bool Equals(object obj)
        {
            return obj is ItemKey && Equals((ItemKey)obj);
        }

        public override int GetHashCode()
        {
            // Metadata is shifted into the upper bits before the XOR, e.g. Id 5, Metadata 2 hashes
            // to 5 ^ 131072 = 131077.
            return Id ^ (Metadata << 16);
        }
    }
}
