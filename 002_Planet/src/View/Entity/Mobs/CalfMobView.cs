/*
 * Calf view built on the cow view with the calf prefab and model. It overrides the
 * breeding-particle stop with an empty body.
 */
using Planet.Model.Atlas;
using Planet.Model.Entity;
using Planet.View.Entity.Interpolation;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;

namespace Planet.View.Entity.Mobs
{
	public class CalfMobView : CowMobView, ICalfMobView
	{
		public CalfMobView(
			[Zenjector.Module.Resource("Prefabs/Entity/Calf", Name = "Calf", ScenePath = "Entities/Mobs")] TestableGameObject obj,
			ICalfMob cowMapEntity,
			IUnityEventService eventService,
			IEntityMovementInterpolator movementInterpolator,
			IAtlasResources atlasResources
		) : base(obj, cowMapEntity, eventService, movementInterpolator, atlasResources)
		{}

		#region implemented abstract members of CowMobView

		/// <summary>
		/// The empty body makes this call do nothing for calves.
		/// </summary>
		protected override void StopBreedingParticle() {}

		#endregion
	}
}
