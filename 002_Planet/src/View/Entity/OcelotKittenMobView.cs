using Planet.Model.Atlas;
using Planet.Model.Entity;
using Planet.View.Entity.Interpolation;
using Zenjector;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Entity
{
    /// <summary>
    /// Smaller variant that reuses all ocelot behaviour with its own prefab.
    /// </summary>
    public class OcelotKittenMobView : OcelotMobView, IOcelotKittenMobView
    {
        /// <summary>
        /// Everything but the prefab comes from OcelotMobView; the kitten model is passed where the
        /// base expects the ocelot one.
        /// </summary>
        public OcelotKittenMobView(
            [Resource("Prefabs/Entity/OcelotKitten", Name = "OcelotKitten", ScenePath = "Entities/Mobs")] TestableGameObject obj,
            IOcelotKittenMob ocelotKitten,
            IUnityEventService eventService,
            IEntityMovementInterpolator movementInterpolator,
            IAtlasResources atlasResources)
            : base(obj, ocelotKitten, eventService, movementInterpolator, atlasResources)
        {
        }
    }
}
