/*
 * Snowball projectile view that uses the shared throwable model and particle behaviour, differing
 * only in the fixed atlas texture name it supplies.
 */
using Planet.Model.Atlas;
using Planet.Model.Entity;
using Planet.Service.Tools;
using Planet.View.Entity.Interpolation;
using UnityEngine;
using Zenjector;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Entity
{
	public class SnowballEntityView : ThrowableEntityView, ISnowballEntityView
	{
		/// <summary>
		/// Atlas entry passed to ThrowableEntityView.SetTexture when the snowball is initialized.
		/// </summary>
		private const string Texture = "snowball";

		public SnowballEntityView(
			[Resource("Prefabs/Entity/ThrowableEntity", Name = "snowball", ScenePath = "Entities/ThrowableItems")] TestableGameObject obj,
			ISnowballEntity snowballEntity,
			IUnityEventService eventService,
			IAtlasResources atlasResources,
			IToolsService toolsService,
			IEntityMovementInterpolator movementInterpolator)
			: base(obj, snowballEntity, eventService, atlasResources, toolsService, movementInterpolator)
		{ }

		protected override string TextureName => Texture;
	}
}
