/*
 * View for a projectile the client has no specific view for. It reuses the throwable-entity view
 * with its own prefab name and texture.
 */
using Planet.Model.Atlas;
using Planet.Model.Entity;
using Planet.Service.Tools;
using Planet.View.Entity.Interpolation;
using Zenjector;
using Zenjector.Interface;

namespace Planet.View.Entity
{
	public class UnknownProjectileEntityView : ThrowableEntityView, IUnknownProjectileEntityView
	{
		/// <summary>
		/// The base view reads this constant through the TextureName override.
		/// </summary>
		private const string Texture = "unknown_projectile";

		protected override string TextureName
		{
			get { return Texture; }
		}

		public UnknownProjectileEntityView(
			[Zenjector.Module.Resource("Prefabs/Entity/ThrowableEntity", Name = "unknown_projectile", ScenePath = "Entities/ThrowableItems")] TestableGameObject obj,
			IUnknownProjectileEntity projectile,
			IUnityEventService eventService,
			IAtlasResources atlasResources,
			IToolsService toolsService,
			IEntityMovementInterpolator movementInterpolator) :
			base(obj, projectile, eventService, atlasResources, toolsService, movementInterpolator)
		{
		}
	}
}
