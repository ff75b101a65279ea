/*
 * Bit flags for atlas kinds stored in a short. The highest flag, FireAtlas at 1 << 8 = 256, fits
 * in that type, and combining all nine flags gives 511.
 */
using System;

namespace Planet.Enums
{
    [Flags]
    public enum AtlasType : short
    {
        None = 0,
        Opaque = 1 << 0, // 1
        Transparent = 1 << 1, // 2
        Translucent = 1 << 2, // 4
        Water = 1 << 3, // 8
        WaterFlow = 1 << 4, // 16
        Lava = 1 << 5, // 32
        LavaFlow = 1 << 6, // 64
        Transparent2Side = 1 << 7, // 128
        FireAtlas = 1 << 8, // 256
    }
}
