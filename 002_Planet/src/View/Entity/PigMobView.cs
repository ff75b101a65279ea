/*
 * Ties the pig model to a view built from the pig prefab. It gives the breedable mob base a
 * maximum skin index of 2 and the texture name "Pig", and adds no behaviour of its own.
 */
using JetBrains.Annotations;
using Planet.Controller;
using Planet.Model.Atlas;
using Planet.Model.Entity;
using Planet.View.Entity.Interpolation;
using Zenjector;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Entity
{
    /// <inheritdoc cref="IPigMobView"/>
    [UsedImplicitly]
    public class PigMobView : BreedableMobEntityView, IPigMobView
    {
        /// <inheritdoc/>
        protected override int MaxSkinIndex => 2;

        /// <inheritdoc/>
        protected override string TextureName => "Pig";

        /// <summary>
        /// Passes every argument to the base unchanged; the Resource attribute only tags obj with
        /// the prefab path, object name and scene path.
        /// </summary>
        public PigMobView([Resource("Prefabs/Entity/Pig", Name = "Pig", ScenePath = "Entities/Mobs")] TestableGameObject obj,
            IPigMob pigMapEntity, IUnityEventService eventService, IEntityMovementInterpolator movementInterpolator,
            IAtlasResources atlasResources) : base(
            obj,
            pigMapEntity, eventService, movementInterpolator, atlasResources) { }
    }
}
