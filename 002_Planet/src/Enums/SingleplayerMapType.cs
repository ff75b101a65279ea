/*
 * Singleplayer map sources, numbered 0 to 3: random, flat, saved or loaded.
 */
using System;

namespace Planet.Enums
{
    public enum SingleplayerMapType
    {
        Random = 0,
        Flat = 1,
        Saved = 2,
        Loaded = 3
    }
}
