/*
 * Describes one drop entry: an item id plus a fixed count, an inclusive count range or weighted
 * counts. GetRandomCount turns these into a concrete number, and Add chains weights onto an
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Planet.Model.Singleplayer.Map
{
    public class DropData
    {
        public short Id { get; private set; }
        private readonly int[] _countRange;
        private List<KeyValuePair<int, float>> _weightCount;

        private static readonly Random _random = new Random();

        public DropData()
        {
            _countRange = new int[1];
        }

        public DropData(short id, params int[] count)
        {
            Id = id;
            _countRange = count;
        }

        public DropData Add(int count, float weight)
        {
            if (_weightCount == null)
            {
                _weightCount = new List<KeyValuePair<int, float>>();
            }
            _weightCount.Add(new KeyValuePair<int, float>(count, weight));
            return this;
        }

        public int GetRandomCount()
        {
            // With no counts, weights decide; with neither, the count is 1.
            if (_countRange == null || _countRange.Length == 0)
            {
                if (_weightCount != null)
                {
                    var chance = Planet.Tools.Tools.GetIndexByWeight(_weightCount.Select(k => k.Value).ToArray());
                    return _weightCount[chance].Key;
                }
                return 1;
            }
            // Random.Next excludes its upper bound, hence the +1: range {2, 4} calls Next(2, 5)
            // and yields 2 to 4, and values past the second are ignored.
            return _countRange.Length == 1 ? _countRange[0] : _random.Next(_countRange[0], _countRange[1] + 1);
        }
    }
}
