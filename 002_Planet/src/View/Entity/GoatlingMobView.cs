using Planet.Model.Atlas;
using Planet.Model.Entity;
using Planet.View.Entity.Interpolation;
using Zenjector;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Entity
{
    /// <summary>
    /// Goatling view; it reuses the goat view with its own prefab.
    /// </summary>
    public class GoatlingMobView : GoatMobView, IGoatlingMobView
    {
        /// <summary>
        /// Only the prefab differs from the goat: texture name and skin index come from
        /// GoatMobView, and the goatling model is passed where an IGoatMob is expected.
        /// </summary>
        public GoatlingMobView(
            [Resource("Prefabs/Entity/Goatling", Name = "Goatling", ScenePath = "Entities/Mobs")] TestableGameObject obj,
            IGoatlingMob goatling,
            IUnityEventService eventService,
            IEntityMovementInterpolator movementInterpolator,
            IAtlasResources atlasResources)
            : base(obj, goatling, eventService, movementInterpolator, atlasResources)
        {
        }
    }
}
