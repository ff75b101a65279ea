/*
 * Keeps the rows for rented chunks. The rows are rebuilt when the object is built and when the
 * reference point changes. Active chunks come first, then expired ones, each group ordered by
 * Vector2i.ManhattanDistance to the reference point. Reset does nothing, so callers must call
 * UpdateItemList after the chunk list changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Planet.Model.RentChunk;
using Planet.Tools;
using Planet.Tools.Map;

namespace Planet.Model.View.Game.Windows.ListWindows.RentedChunksListWindow
{
	public class RentedChunksListWindowViewModel : IRentedChunksListWindowViewModel
	{
		private readonly List<IRentedChunk> _rentedChunks;
		private Vector2i _referencePoint;

		private readonly List<Couple<string, object>> _itemsList = new List<Couple<string, object>>();

		public List<Couple<string, object>> Items
		{
			get { return _itemsList; }
		}

		/// <summary>
		/// The sum includes expired chunks as well.
		/// </summary>
		public long TotalDailyRentPrice
		{
			get { return _rentedChunks.Sum(x => x.DailyRentPrice); }
		}

		public RentedChunksListWindowViewModel(List<IRentedChunk> rentedChunks)
		{
			_rentedChunks = rentedChunks;
			UpdateItemList();
		}

		public bool IsValid(object value)
		{
			return true;
		}

		public void Reset()
		{
		}

		public void SetReferencePoint(Vector2i referencePoint)
		{
			// An unchanged point skips the rebuild.
			if (_referencePoint == referencePoint)
				return;

			_referencePoint = referencePoint;
			UpdateItemList();
		}

		public void UpdateItemList()
		{
			_itemsList.Clear();

			if (_rentedChunks == null)
				return;

			var expiredChunkList = new List<IRentedChunk>();
			var chunkList = new List<IRentedChunk>();

			for (var i = 0; i < _rentedChunks.Count; i++)
			{
				var rentedChunk = _rentedChunks[i];

				// A TimeLeft of exactly zero counts as expired.
				if (rentedChunk.TimeLeft <= TimeSpan.Zero)
				{
					expiredChunkList.Add(rentedChunk);
				}
				else
				{
					chunkList.Add(rentedChunk);
				}
			}

			// List.Sort is not stable, so chunks at equal distance can come out in any order.
			chunkList.Sort((e1, e2) => Vector2i.ManhattanDistance(e1.Position, _referencePoint).CompareTo(Vector2i.ManhattanDistance(e2.Position, _referencePoint)));
			expiredChunkList.Sort((e1, e2) => Vector2i.ManhattanDistance(e1.Position, _referencePoint).CompareTo(Vector2i.ManhattanDistance(e2.Position, _referencePoint)));

			_itemsList.AddRange(chunkList.Select(c => new Couple<string, object>(c.Title, c)));
			_itemsList.AddRange(expiredChunkList.Select(c => new Couple<string, object>(c.Title, c)));
		}
	}
}
