/*
 * Describes an icon that is created at runtime from an item and short metadata, and exposes its UI
 * textures. Alpha defaults to 1 and rgb defaults to null, so callers can leave out the tint.
 */
using Planet.Model.Map.Item;
using Planet.View.Game.Shared;
using UnityEngine;

namespace Planet.View.Shared.ToolButton
{
	public interface ISpecifyToolIcon : IRuntimeInstantiatedItem
	{
		UITexture[] Sprites { get; }

		void Initialize(Item item, short metaData, float alpha = 1F, int? rgb = null);
	}
}
