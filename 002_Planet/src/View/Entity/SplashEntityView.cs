/*
 * Thrown splash-item view whose atlas texture depends on the item stack. Its Initialize sets the
 * texture name first and then runs the base map-entity initialization, which applies that texture.
 */
using Planet.Model.Atlas;
using Planet.Model.Entity;
using Planet.Model.Map.Item;
using Planet.Model.Map.Item.Data;
using Planet.Service.Tools;
using Planet.Tools;
using Planet.View.Entity.Interpolation;
using protocol;
using Zenjector;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Entity
{
	public class SplashEntityView : ThrowableEntityView, ISplashEntityView
	{
		private string _textureName;

		public SplashEntityView(
			[Resource("Prefabs/Entity/ThrowableEntity", Name = "SplashEntity", ScenePath = "Entities/SplashItems")] TestableGameObject obj,
			ISplashEntity splashEntity,
			IUnityEventService unityEventService,
			IAtlasResources atlasResources,
			IToolsService toolsService,
			IEntityMovementInterpolator movementInterpolator)
			: base(obj, splashEntity, unityEventService, atlasResources, toolsService, movementInterpolator)
		{ }

		protected override string TextureName => _textureName;
		
		/// <summary>
		/// The texture name has to be set before base.Initialize, since that call ends in
		/// SetTexture, which reads TextureName.
		/// </summary>
		public void Initialize(ItemStack itemStack, pMapEntity mapEntity)
		{
			// A non-splash item falls back to the "splash_water" texture and logs the item id
			// without stopping initialization.
			if (itemStack.Item as ItemSplash == null)
			{
				_textureName = "splash_water";
				SLogger.LogError($"{nameof(itemStack)}.{nameof(itemStack.Item)} as {nameof(ItemSplash)} == null" + itemStack.Item.Id, false);
			}
			else
				_textureName = (itemStack.Item as ItemSplash).GetTextureName(itemStack.ItemDamage);

			base.Initialize(mapEntity);
		}
	}
}
