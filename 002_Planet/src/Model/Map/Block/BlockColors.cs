/*
 * Provides a fixed 16-entry colour palette read by clamped index, plus helpers to pack and unpack
 * RGB ints and to tint redstone wire by power level. On a little-endian platform, PackColor
 * produces an int whose low three bytes ExtractColor reads back as r, g and b, with alpha forced
 * to 255.
 */
using UnityEngine;
using System;

namespace Planet.Model.Map.Block
{
    public class BlockColors
    {
        /// <summary>
        /// Entry 0 is the only colour with alpha below 255.
        /// </summary>
        private static readonly Color[] Colors =
        {
            new Color32(230, 230, 230, 235),
            new Color32(235, 144, 47, 255),
            new Color32(213, 81, 208, 255),
            new Color32(77, 175, 237, 255),
            new Color32(235, 212, 61, 255),
            new Color32(185, 227, 58, 255),
            new Color32(239, 105, 152, 255),
            new Color32(114, 114, 114, 255),
            new Color32(175, 175, 175, 255),
            new Color32(46, 218, 188, 255),
            new Color32(135, 64, 216, 255),
            new Color32(72, 86, 224, 255),
            new Color32(169, 129, 82, 255),
            new Color32(47, 172, 58, 255),
            new Color32(204, 47, 47, 255),
            new Color32(49, 49, 49, 255)
        };

        /// <summary>
        /// This field must stay below Colors, because static fields initialise in textual order.
        /// </summary>
        public static readonly Color32 DefaultArmorColor = Colors[12];
        public static Color32 DefaultCauldronWaterColor = new Color32(102, 153, 255, 255);

        public static int ColorsCount { get { return Colors.Length; } }

        public static Color32 ExtractColor(int rgb)
        {
            return new Color32(
                (byte) ((rgb >> 16) & 0xFF), 
                (byte) ((rgb >> 8) & 0xFF), 
                (byte) ((rgb >> 0) & 0xFF), 
                (byte) 255
            );
        }

        public static Color GetColor(int index)
        {
            // Out-of-range indices clamp to the ends: -3 gives entry 0 and 20 gives entry 15.
            index = MathU.Clamp(index, 0, Colors.Length - 1);

            return Colors[index];
        }

        public static Color32 GetRedstoneWireColor(int metadata)
        {
            // The lerp factor is (metadata+1)/16. Metadata 0 gives red near 110, and 15 gives full
            // red 255.
            return Color32.Lerp(new Color32(100, 0, 0, 255), new Color32(255, 0, 0, 255), 0.0625f * (metadata + 1));
        }

        public static int PackColor(Color32 color)
        {
            return BitConverter.ToInt32(new byte[] { color.b, color.g, color.r, 255 }, 0);
        }
    }
}
