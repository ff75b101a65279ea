/*
 * Thrown spawn-egg view whose atlas texture depends on the item stack it was thrown from;
 * Initialize(ItemStack) must run before the map-entity Initialize, because that call reads
 * TextureName when it applies the texture.
 */
using Planet.Model.Atlas;
using Planet.Model.Entity;
using Planet.Model.Map.Item;
using Planet.Model.Map.Item.Data;
using Planet.Service.Tools;
using Planet.Tools;
using Planet.View.Entity.Interpolation;
using UnityEngine;
using Zenjector;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Entity
{
	public class SpawnEggEntityView : EggEntityView, ISpawnEggEntityView
	{
		private string _textureName;

		public SpawnEggEntityView(
			[Resource("Prefabs/Entity/ThrowableEntity", Name = "egg", ScenePath = "Entities/ThrowableItems")] TestableGameObject obj,
			IEggEntity eggEntity,
			IUnityEventService eventService,
			IAtlasResources atlasResources,
			IToolsService toolsService,
			IEntityMovementInterpolator movementInterpolator)
			: base(obj, eggEntity, eventService, atlasResources, toolsService, movementInterpolator)
		{ }

		protected override string TextureName => _textureName;

		/// <summary>
		/// The texture is picked by the spawn egg item using ItemDamage as the variant. Any other
		/// item type is logged as an error and falls back to the Texture value.
		/// </summary>
		public void Initialize(ItemStack itemStack)
		{
			if (itemStack.Item is ItemSpawnEgg spawnEgg)
				_textureName = spawnEgg.GetTextureName(itemStack.ItemDamage);
			else
			{
				SLogger.LogError(SLogger.LogComponents.Blocks, $"{nameof(itemStack)}.{nameof(itemStack.Item)} isn't {nameof(ItemSpawnEgg)}", true);

				_textureName = Texture;
			}
		}
	}
}
