/*
 * Builds item stacks from an item id or from a protocol item stack message. When optional values
 * are omitted, stack size is 1, damage is 0 and colour is null.
 */
using protocol;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Model.Map.Item
{
	public interface IItemStackFactory : IReleasable
	{
		ItemStack CreateItemStack(int itemId, byte stackSize = 1, int itemDamage = 0, int? rgb = null);

		ItemStack CreateItemStack(pItemStack pItemStack);
	}
}
