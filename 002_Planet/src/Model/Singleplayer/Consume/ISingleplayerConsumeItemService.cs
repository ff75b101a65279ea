/*
 * Finds the item that a consumed item changes into, by id and metadata, and returns null when
 * there is none.
 */
using Planet.Model.Map.Item;
using Zenjector.Interface;

namespace Planet.Model.Singleplayer.Consume
{
	public interface ISingleplayerConsumeItemService : IReleasable
	{
		ItemKey? GetConsumeChangeItem(int id, int metadata);
	}
}
