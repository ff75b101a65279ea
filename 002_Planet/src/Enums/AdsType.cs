/*
 * Bit flags for ad kinds; All is 7, which is Banner, Fullscreen and Rewarded combined.
 */
using System;

namespace Planet.Enums
{
    [Flags]
    public enum AdsType
    {
        None = 0,
        Banner = 1,
        Fullscreen = 2,
        Rewarded = 4,
        All = 7
    }
}
