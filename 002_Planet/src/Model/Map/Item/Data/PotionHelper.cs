/*
 * Holds the shared potion tables. Integer constants name each potion variant and serve as keys
 * into two dictionaries. One dictionary holds the texture name, localized type and suffix of each
 * variant; the other holds its display color. Both use the same 38 keys, so a new variant needs an
 * entry in each for lookups by key to succeed. ItemSplash reads the first table to build its
 * textures.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map.Block;
using UnityEngine;

namespace Planet.Model.Map.Item.Data
{
    public static class PotionHelper
    {
        /// <summary>
        /// Effect keys come in families: a base value, a "Plus" value and, for some effects, a "2"
        /// value. Each family shares one texture and one color in the tables below.
        /// </summary>
        public const int FireResist = 8195;
        public const int FireResistPlus = 8259;
        public const int Harming = 8204;
        public const int Harming2 = 8236;
        public const int Healing = 8197;
        public const int Healing2 = 8229;
        public const int Invisibility = 8206;
        public const int InvisibilityPlus = 8270;
        public const int Leaping = 8203;
        public const int Leaping2 = 8235;
        public const int LeapingPlus = 8267;
        public const int NightVision = 8198;
        public const int NightVisionPlus = 8262;
        public const int Poison = 8196;
        public const int Poison2 = 8228;
        public const int PoisonPlus = 8260;
        public const int Regeneration = 8193;
        public const int Regeneration2 = 8225;
        public const int RegenerationPlus = 8257;
        public const int Slowness = 8202;
        public const int Slowness2 = 8234;
        public const int SlownessPlus = 8266;
        public const int Strength = 8201;
        public const int Strength2 = 8233;
        public const int StrengthPlus = 8265;
        public const int Swiftness = 8194;
        public const int Swiftness2 = 8226;
        public const int SwiftnessPlus = 8258;
        public const int WaterBreathing = 8205;
        public const int WaterBreathingPlus = 8269;
        public const int Weakness = 8200;
        public const int WeaknessPlus = 8264;
        /// <summary>
        /// Keys for the entries without an effect. Water is 0, the same key written literally as
        /// the first table entry.
        /// </summary>
        public const int Luck = 15;
        public const int Awkward = 16;
        public const int Thick = 32;
        public const int MundaneExtended = 64;
        public const int Mundane = 8192;
        public const int Water = 0;

        /// <summary>
        /// Maps each key to its texture base name, localized type and suffix. Variants of one
        /// effect repeat the texture and type and differ only by suffix. Water, Awkward, Thick,
        /// MundaneExtended and Mundane all use the "water" texture, and Luck uses its own. The
        /// initializer runs when the type is first used. A duplicate key would throw there and
        /// leave the whole class unusable.
        /// </summary>
        public static readonly Dictionary<int, PotionInfo> ItemPotionInfos = new Dictionary<int, PotionInfo>
        {
            {0, new PotionInfo("water", LangResources.Potions.Water)},
            {Luck, new PotionInfo("luck", LangResources.Potions.Luck)},
            {Awkward, new PotionInfo("water", LangResources.Potions.Awkward)},
            {Thick, new PotionInfo("water", LangResources.Potions.Thick)},
            {MundaneExtended, new PotionInfo("water", LangResources.Potions.MundaneExtended)},
            {Mundane, new PotionInfo("water", LangResources.Potions.Mundane)},
            {Regeneration, new PotionInfo("regeneration", LangResources.Potions.Regeneration)},
            {RegenerationPlus, new PotionInfo("regeneration", LangResources.Potions.Regeneration, " +")},
            {Regeneration2, new PotionInfo("regeneration", LangResources.Potions.Regeneration, " II")},
            {Swiftness, new PotionInfo("swiftness", LangResources.Potions.Swiftness)},
            {SwiftnessPlus, new PotionInfo("swiftness", LangResources.Potions.Swiftness, " +")},
            {Swiftness2, new PotionInfo("swiftness", LangResources.Potions.Swiftness, " II")},
            {FireResist, new PotionInfo("fire_resistance", LangResources.Potions.FireResistance)},
            {FireResistPlus, new PotionInfo("fire_resistance", LangResources.Potions.FireResistance, " +")},
            {Poison, new PotionInfo("of_poison", LangResources.Potions.Poison)},
            {PoisonPlus, new PotionInfo("of_poison", LangResources.Potions.Poison, " +")},
            {Poison2, new PotionInfo("of_poison", LangResources.Potions.Poison, " II")},
            {Healing, new PotionInfo("healing", LangResources.Potions.Healing)},
            {Healing2, new PotionInfo("healing", LangResources.Potions.Healing, " II")},
            {NightVision, new PotionInfo("night_vision", LangResources.Potions.NightVision)},
            {NightVisionPlus, new PotionInfo("night_vision", LangResources.Potions.NightVision, " +")},
            {Weakness, new PotionInfo("weakness", LangResources.Potions.Weakness)},
            {WeaknessPlus, new PotionInfo("weakness", LangResources.Potions.Weakness, " +")},
            {Strength, new PotionInfo("strength", LangResources.Potions.Strength)},
            {StrengthPlus, new PotionInfo("strength", LangResources.Potions.Strength, " +")},
            {Strength2, new PotionInfo("strength", LangResources.Potions.Strength, " II")},
            {Slowness, new PotionInfo("slowness", LangResources.Potions.Slowness)},
            {Slowness2, new PotionInfo("slowness", LangResources.Potions.Slowness, " IV")},
            {SlownessPlus, new PotionInfo("slowness", LangResources.Potions.Slowness, " +")},
            {Leaping, new PotionInfo("leaping", LangResources.Potions.Leaping)},
            {LeapingPlus, new PotionInfo("leaping", LangResources.Potions.Leaping, " +")},
            {Leaping2, new PotionInfo("leaping", LangResources.Potions.Leaping, " II")},
            {Harming, new PotionInfo("harming", LangResources.Potions.Harming)},
            {Harming2, new PotionInfo("harming", LangResources.Potions.Harming, " II")},
            {WaterBreathing, new PotionInfo("water_breathing", LangResources.Potions.WaterBreathing)},
            {WaterBreathingPlus, new PotionInfo("water_breathing", LangResources.Potions.WaterBreathing, " +")},
            {Invisibility, new PotionInfo("invisibility", LangResources.Potions.Invisibility)},
            {InvisibilityPlus, new PotionInfo("invisibility", LangResources.Potions.Invisibility, " +")}
        };

        /// <summary>
        /// Display color for each key, as opaque RGBA with alpha 255. The five water-based entries
        /// use the default cauldron water color, and each effect family shares one color. A
        /// duplicate key here fails the type initializer just like the table above.
        /// </summary>
        public static readonly Dictionary<int, Color32> InfoPotionColors = new Dictionary<int, Color32>
        {
            {0, BlockColors.DefaultCauldronWaterColor},
            {Luck, new Color32(49, 156, 24, 255)},
            {Awkward, BlockColors.DefaultCauldronWaterColor},
            {Thick, BlockColors.DefaultCauldronWaterColor},
            {Mundane, BlockColors.DefaultCauldronWaterColor},
            {MundaneExtended, BlockColors.DefaultCauldronWaterColor},
            {Regeneration, new Color32(145, 16, 117, 255)},
            {RegenerationPlus, new Color32(145, 16, 117, 255)},
            {Regeneration2, new Color32(145, 16, 117, 255)},
            {Swiftness, new Color32(176, 57, 213, 255)},
            {SwiftnessPlus, new Color32(176, 57, 213, 255)},
            {Swiftness2, new Color32(176, 57, 213, 255)},
            {FireResist, new Color32(233, 180, 15, 255)},
            {FireResistPlus, new Color32(233, 180, 15, 255)},
            {Poison, new Color32(132, 183, 22, 255)},
            {PoisonPlus, new Color32(132, 183, 22, 255)},
            {Poison2, new Color32(132, 183, 22, 255)},
            {Healing, new Color32(206, 38, 37, 255)},
            {Healing2, new Color32(206, 38, 37, 255)},
            {NightVision, new Color32(46, 207, 223, 255)},
            {NightVisionPlus, new Color32(46, 207, 223, 255)},
            {Weakness, new Color32(45, 88, 62, 255)},
            {WeaknessPlus, new Color32(45, 88, 62, 255)},
            {Strength, new Color32(31, 52, 141, 255)},
            {StrengthPlus, new Color32(31, 52, 141, 255)},
            {Strength2, new Color32(31, 52, 141, 255)},
            {Slowness, new Color32(88, 77, 42, 255)},
            {Slowness2, new Color32(88, 77, 42, 255)},
            {SlownessPlus, new Color32(88, 77, 42, 255)},
            {Leaping, new Color32(220, 159, 123, 255)},
            {LeapingPlus, new Color32(220, 159, 123, 255)},
            {Leaping2, new Color32(220, 159, 123, 255)},
            {Harming, new Color32(102, 35, 35, 255)},
            {Harming2, new Color32(102, 35, 35, 255)},
            {WaterBreathing, new Color32(149, 213, 244, 255)},
            {WaterBreathingPlus, new Color32(149, 213, 244, 255)},
            {Invisibility, new Color32(196, 229, 199, 255)},
            {InvisibilityPlus, new Color32(196, 229, 199, 255)}
        };
    }

    /// <summary>
    /// Describes one potion variant. Its setters are private, so only the constructor assigns the
    /// values.
    /// </summary>
    public class PotionInfo
    {
        /// <summary>
        /// Texture base name that callers prefix, for example "splash_" in ItemSplash.
        /// </summary>
        public string PotionTexture { get; private set; }
        /// <summary>
        /// Localized type text, read from LangResources when the table is built.
        /// </summary>
        public string PotionType { get; private set; }
        /// <summary>
        /// Text appended for stronger or longer variants, such as " II" or " +".
        /// </summary>
        public string Suffix { get; private set; }

        /// <summary>
        /// The suffix defaults to an empty string, so base entries built with two arguments get no
        /// suffix.
        /// </summary>
        public PotionInfo(string potionTexture, string potionType, string suffix = "")
        {
            PotionTexture = potionTexture;
            PotionType = potionType;
            Suffix = suffix;
        }
    }
}
