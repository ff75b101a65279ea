/*
 * Environment medium kinds 0 to 4, with Unknown as the last value.
 */
using System;

namespace Planet.Enums.Environment
{
    public enum EnvironmentType
    {
        Air = 0,
        Water = 1,
        Lava = 2,
        Portal = 3,
        Unknown = 4
    }
}
