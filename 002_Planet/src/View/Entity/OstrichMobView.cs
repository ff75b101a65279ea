using Planet.Model.Atlas;
using Planet.Model.Entity;
using Planet.View.Entity.Interpolation;
using Zenjector;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Entity
{
    /// <summary>
    /// Ostrich view with its own texture name and a single skin; breeding behaviour is inherited.
    /// </summary>
    public class OstrichMobView : BreedableMobEntityView, IOstrichMobView
    {
        /// <summary>
        /// The highest skin index is 0; OstrichBabyMobView inherits this value.
        /// </summary>
        protected override int MaxSkinIndex => 0;

        /// <summary>
        /// Chicks do not override this, so they show the ostrich texture too.
        /// </summary>
        protected override string TextureName => "Ostrich";

        /// <summary>
        /// The attribute names the Ostrich prefab this view is built from.
        /// </summary>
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
