/*
 * Releasable holder of the integer map seed, with SetSeed and a SeedChanged event carrying an int.
 */
using System;
using Zenjector.Interface;

namespace Planet.Model.Singleplayer.Map
{
    public interface IMapSeedHolder : IReleasable
    {
        event Action<int> SeedChanged;

        int Seed { get; }

        void SetSeed(int seed);
    }
}
