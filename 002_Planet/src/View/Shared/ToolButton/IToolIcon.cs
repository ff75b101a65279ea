/*
 * Extends the item icon contract with a settable scale, a Clear call, and a second Initialize that
 * builds the icon from a whole item stack.
 */
using Planet.Model.Map.Item;
using Planet.View.Game.Shared;
using UnityEngine;

namespace Planet.View.Shared.ToolButton
{
	public interface IToolIcon : ISpecifyToolIcon, IRuntimeInstantiatedItem
	{
		Vector2 Scale { get; set; }
		void Clear();

		void Initialize(ItemStack itemStack);
	}
}
