/*
 * Chick view built on the chicken view. Only the injected prefab, with its name and scene path,
 * and the chick model differ; all behaviour comes from the chicken view.
 */
using Planet.Model.Atlas;
using Planet.Model.Entity;
using Planet.View.Entity.Interpolation;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;

namespace Planet.View.Entity.Mobs
{
	public class ChickMobView : ChickenMobView, IChickMobView
	{
		public ChickMobView(
			[Zenjector.Module.Resource("Prefabs/Entity/Chick", Name = "Chick", ScenePath = "Entities/Mobs")] TestableGameObject obj,
			IChickMob chickMapEntity,
			IUnityEventService unityEventService,
			IEntityMovementInterpolator movementInterpolator,
			IAtlasResources atlasResources
		) : base(obj, chickMapEntity, unityEventService, movementInterpolator, atlasResources)
		{}
	}
}
