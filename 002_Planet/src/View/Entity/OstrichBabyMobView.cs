using Planet.Model.Atlas;
using Planet.Model.Entity;
using Planet.View.Entity.Interpolation;
using Zenjector;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Entity
{
    /// <summary>
    /// Ostrich chick view; it reuses the ostrich view with its own prefab.
    /// </summary>
    public class OstrichBabyMobView : OstrichMobView, IOstrichBabyMobView
    {
        /// <summary>
        /// Texture name and skin index come from OstrichMobView, so the chick uses the ostrich
        /// texture; only the prefab and model type differ.
        /// </summary>
        public OstrichBabyMobView(
            [Resource("Prefabs/Entity/OstrichBaby", Name = "OstrichBaby", ScenePath = "Entities/Mobs")] TestableGameObject obj,
            IOstrichBabyMob ostrichBaby,
            IUnityEventService unityEventService,
            IEntityMovementInterpolator movementInterpolator,
            IAtlasResources atlasResources)
            : base(obj, ostrichBaby, unityEventService, movementInterpolator, atlasResources)
        {
        }
    }
}
