/*
 * Bit flags with no zero member; allowing both gives 3, which has no name.
 */
using System;

namespace Planet.Enums
{
    [Flags]
    public enum AttackMobsAllowedState
    {
        HostileMobsAllowed = 1,
        PassiveMobsAllowed = 2
    }
}
