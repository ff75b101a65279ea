/*
 * Four moon-and-stars phases, from waiting to disappearing, numbered 0 to 3.
 */
using System;

namespace Planet.Enums.Environment
{
    public enum MoonStarsState
    {
        WaitDay = 0,
        Appear = 1,
        Show = 2,
        Disappear = 3
    }
}
