/*
 * Stores the map seed and passes the new value to SeedChanged subscribers on every SetSeed call,
 * even an unchanged one; Release drops all subscribers and returns nothing further to release.
 */
using System;
using System.Collections.Generic;
using Zenjector.Interface;

namespace Planet.Model.Singleplayer.Map
{
    public class MapSeedHolder : IMapSeedHolder, IReleasable
    {
        public event Action<int> SeedChanged;
        public int Seed { get; private set; }

        public void SetSeed(int seed)
        {
            Seed = seed;
            OnSeedChanged();
        }

        public IList<IReleasable> Release()
        {
            SeedChanged = null;
            return null;
        }

        private void OnSeedChanged()
        {
            SeedChanged?.Invoke(Seed);
        }
    }
}
