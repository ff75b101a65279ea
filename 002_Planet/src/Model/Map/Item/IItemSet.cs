/*
 * Looks up items by integer id, lists item ids per category and signals when item localization is
 * updated.
 */
using System;
using System.Collections.Generic;
using Planet.Enums;

namespace Planet.Model.Map.Item
{
	public interface IItemSet
	{
		event Action ItemsLocalizationUpdated;

		Item this[int id] { get; }

		Dictionary<ItemCategory, List<int>> ItemsByCategories { get; }
	}
}
