/*
 * Exposes a single LongShook event with no arguments.
 */
using System;

namespace Planet.Tools
{
    public interface IShaker
    {
        event Action LongShook;
    }
}
