/*
 * Configuration flags: powers of two from 1 to 32, with None as 0, combined by OR.
 */
using System;

namespace Planet.Enums.View.GameConfiguration
{
    [Flags]
    public enum GameConfigurationType
    {
        None = 0,

        Creative = 1,
        Survival = 2,
        Rentable = 4,
        Renewable = 8,
        Singleplayer = 16,
        OwnedRooms = 32
    }
}
