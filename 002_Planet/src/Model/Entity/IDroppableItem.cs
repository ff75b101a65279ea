/*
 * A map entity carrying an item. ItemStack can be replaced, while Item is read-only.
 */
using Planet.Model.Map.Item;

namespace Planet.Model.Entity
{
	public interface IDroppableItem : IMapEntity, IEntity
	{
		Item Item
		{
			get;
		}
		ItemStack ItemStack
		{
			get;
			set;
		}
	}
}
