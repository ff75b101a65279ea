/*
 * Taming flags: Wild is 0, tamed by another player is 1, tamed by me is 2.
 */
using System;

namespace Planet.Enums
{
    [Flags]
    public enum TamingState
    {
        Wild = 0,
        TamedByOtherPlayer = 1 << 0,
        TamedByMe = 1 << 1
    }
}
