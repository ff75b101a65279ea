/*
 * Movement flags: Stop is 0 and the others are separate bits, so Walk | Fall gives 5.
 */
using System;

namespace Planet.Enums
{
    [Flags]
    public enum MobMovementType
    {
        Stop = 0,
        Walk = 1,
        Run = 2,
        Fall = 4
    }
}
