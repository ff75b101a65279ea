/*
 * Provides a cached enum-to-name lookup and equality comparers for several specific enum types.
 * FastToString hands off to a nested generic class whose static constructor builds, once per enum
 * type, a dictionary from every declared value to its ToString text, so later calls are a single
 * lookup. Each comparer treats two members as equal when their values match and hashes a member to
 * its underlying integer value, for dictionaries and sets keyed by those enums.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Planet.Enums;
using Planet.Model.Singleplayer.Entity;
using Planet.Scripts.Enums;
using protocol;

namespace Planet.Tools.Extensions
{
    public static class EnumExtensions
    {
        /// <summary>
        /// Only values among the enum's declared members can be looked up; an integer cast to the
        /// enum with no matching member throws KeyNotFoundException from the dictionary.
        /// </summary>
        public static string FastToString<T>(this T value)
        {
            return EnumStrings<T>.GetEnumString(value);
        }

        private static class EnumStrings<T>
        {
            /// <summary>
            /// Runs once per closed type T, before its first use. If T is not an enum, the
            /// exception thrown here reaches callers wrapped in a TypeInitializationException, and
            /// every later call for that T fails the same way.
            /// </summary>
            static EnumStrings()
            {
                if (typeof(T).IsEnum)
                {
                    // Enum.GetValues lists each declared member, so two names sharing one value
                    // give a duplicate key and ToDictionary throws.
                    EnumDict = Enum.GetValues(typeof(T))
                        .Cast<T>()
                        .ToDictionary(k => k, k => k.ToString());
                    return;
                }
                throw new Exception("Generic type must be an enumeration");
            }

            private static readonly Dictionary<T, string> EnumDict;

            public static string GetEnumString(T enumValue)
            {
                return EnumDict[enumValue];
            }
        }
        
        /// <summary>
        /// Equal members share an integer value, so using that value as the hash keeps Equals and
        /// GetHashCode consistent.
        /// </summary>
        public class BiomeTypeComparer : IEqualityComparer<BiomeType>
        {
            public bool Equals(BiomeType x, BiomeType y)
            {
                return x == y;
            }

            public int GetHashCode(BiomeType obj)
            {
                return (int) obj;
            }
        }

        public class ItemCategoryComparer : IEqualityComparer<ItemCategory>
        {
            public bool Equals(ItemCategory x, ItemCategory y)
            {
                return x == y;
            }

            public int GetHashCode(ItemCategory obj)
            {
                return (int) obj;
            }
        }

        public class StatusEffectsTypeComparer : IEqualityComparer<pStatusEffectType>
        {
            public bool Equals(pStatusEffectType x, pStatusEffectType y)
            {
                return x == y;
            }

            public int GetHashCode(pStatusEffectType obj)
            {
                return (int) obj;
            }
        }

        public class MathActionTypeComparer : IEqualityComparer<MathActionType>
        {
            public bool Equals(MathActionType x, MathActionType y)
            {
                return x == y;
            }

            public int GetHashCode(MathActionType obj)
            {
                return (int) obj;
            }
        }

        public class DamageTypeComparer : IEqualityComparer<pDamageType>
        {
            public bool Equals(pDamageType x, pDamageType y)
            {
                return x == y;
            }

            public int GetHashCode(pDamageType obj)
            {
                return (int) obj;
            }
        }

        public class ArmorTypeComparer : IEqualityComparer<ArmorType>
        {
            public bool Equals(ArmorType x, ArmorType y)
            {
                return x == y;
            }

            public int GetHashCode(ArmorType obj)
            {
                return (int) obj;
            }
        }

        public class TexturePackComparer : IEqualityComparer<Model.Options.TexturePack>
        {
            public bool Equals(Model.Options.TexturePack x, Model.Options.TexturePack y)
            {
                return x == y;
            }

            public int GetHashCode(Model.Options.TexturePack obj)
            {
                return (int) obj;
            }
        }
    }
}
