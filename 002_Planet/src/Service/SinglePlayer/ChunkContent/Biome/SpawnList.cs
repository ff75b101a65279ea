/*
 * Weighted list of spawn entries whose TotalWeight is kept equal to the sum of the entries'
 * weights by Add and Clear.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Planet.Enums;

namespace Planet.Service.Singleplayer.ChunkContent.Biome
{
	public class SpawnList
	{
		#region Fields

		private readonly List<SpawnListEntry> _entries;

		#endregion

		#region Constructors and Destructors

		public SpawnList()
		{
			_entries = new List<SpawnListEntry>();

			TotalWeight = 0;
		}

		#endregion

		#region Public properties

		public bool Empty
		{
			get { return _entries.Count == 0; }
		}

		public int TotalWeight { get; private set; }

		#endregion

		#region Public methods

		public void Add(SpawnListEntry entry)
		{
			TotalWeight += entry.ItemWeight;
			_entries.Add(entry);
		}

		public void Clear()
		{
			_entries.Clear();
			TotalWeight = 0;
		}

		/// <summary>
		/// Non-generic enumerator, so foreach over the list yields entries typed as object.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return _entries.GetEnumerator();
		}

		public SpawnListEntry GetRandomItem()
		{
			return Planet.Tools.Tools.GetRandomItem(_entries);
		}

		public SpawnListEntry GetRandomItemWeighted(Random rnd)
		{
			// Walks the entries subtracting weights: with weights 10 and 5 and a roll of 12, the
			// first is skipped because 12 is not below 10. That leaves 2, which is under 5, so the
			// second entry is picked.
			var nextRandom = rnd.Next(TotalWeight);
			for (var i = 0; i < _entries.Count; i++)
			{
				if (nextRandom < _entries[i].ItemWeight)
				{
					return _entries[i];
				}
				nextRandom -= _entries[i].ItemWeight;
			}
			// Reached when no entry absorbs the roll, for example on an empty list where Next(0)
			// gives 0 and the loop never runs.
			throw new ArgumentException("Weights or Entries lists are incorrect");
		}

		#endregion
	}
}
