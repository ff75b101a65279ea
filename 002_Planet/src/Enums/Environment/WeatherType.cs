/*
 * Weather kinds 0 to 3; Clear is 3, so the default value is Rain.
 */
using System;

namespace Planet.Enums.Environment
{
    public enum WeatherType
    {
        Rain = 0,
        Snow = 1,
        Thunder = 2,
        Clear = 3
    }
}
