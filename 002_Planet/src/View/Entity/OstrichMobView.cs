using Planet.Model.Atlas;
using Planet.Model.Entity;
using Planet.View.Entity.Interpolation;
using Zenjector;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Entity
{
    /// <summary>
    /// Ostrich view: a chicken view (falling flag from the vertical velocity) with its own prefab
    /// and a single skin.
    /// </summary>
    public class OstrichMobView : ChickenMobView, IOstrichMobView
    {
        protected override int MaxSkinIndex => 0;

        protected override string TextureName => "Ostrich";

        public OstrichMobView(
            [Resource("Prefabs/Entity/Ostrich", Name = "Ostrich", ScenePath = "Entities/Mobs")] TestableGameObject obj,
            IOstrichMob ostrich,
            IUnityEventService unityEventService,
            IEntityMovementInterpolator movementInterpolator,
            IAtlasResources atlasResources)
            : base(obj, ostrich, unityEventService, movementInterpolator, atlasResources)
        {
        }
    }
}
