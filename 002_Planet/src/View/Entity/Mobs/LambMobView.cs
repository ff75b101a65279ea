/*
 * Lamb view built on the sheep view. Only the injected prefab, with its name and scene path, and
 * the lamb model differ; the sheep view supplies all behaviour.
 */
using Planet.Model.Atlas;
using Planet.Model.Entity;
using Planet.View.Entity.Interpolation;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;

namespace Planet.View.Entity.Mobs
{
	public class LambMobView : SheepMobView, ILambMobView
	{
		public LambMobView(
			[Zenjector.Module.Resource("Prefabs/Entity/Lamb", Name = "Lamb", ScenePath = "Entities/Mobs")] TestableGameObject obj,
			ILambMob modelEntity,
			IUnityEventService eventService,
			IEntityMovementInterpolator movementInterpolator,
			IAtlasResources atlasResources) :
			base(obj, modelEntity, eventService, movementInterpolator, atlasResources)
		{
		}
	}
}
