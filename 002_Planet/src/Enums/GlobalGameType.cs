/*
 * Flags, each a distinct power of two from 1 to 64, so several game types combine in one int.
 */
using System;

namespace Planet.Enums
{
    [Flags]
    public enum GlobalGameType
    {
        Survival = 1,
        CreativeRentable = 2,
        CreativeRenewable = 4,
        SingleplayerCreative = 8,
        SingleplayerSurvival = 16,
        OwnedRooms = 32,
        CreativeEarth = 64
    }
}
