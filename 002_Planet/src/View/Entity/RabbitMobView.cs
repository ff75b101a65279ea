/*
 * Declares views for adult and baby rabbits on the breedable mob base. The adult view sets the
 * maximum skin index to 5 and the texture name to "Rabbit". The child view subclasses it, so it
 * reuses both values and differs only in the prefab on its constructor and the child model it
 * takes.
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
    /// <inheritdoc cref="IRabbitChildMobView"/>
    [UsedImplicitly]
    public class RabbitChildMobView : RabbitMobView, IRabbitChildMobView
    {
        /// <summary>
        /// The child model goes to the adult constructor, which takes IRabbitMob, so
        /// IRabbitChildMob must convert to IRabbitMob; the base receives the RabbitBaby object, not
        /// a Rabbit one.
        /// </summary>
        public RabbitChildMobView([Resource("Prefabs/Entity/RabbitBaby", Name = "RabbitBaby",
            ScenePath = "Entities/Mobs")] TestableGameObject obj, IRabbitChildMob rabbitChildMapEntity,
            IUnityEventService unityEventService, IEntityMovementInterpolator movementInterpolator,
            IAtlasResources atlasResources) : base(obj,
            rabbitChildMapEntity, unityEventService, movementInterpolator, atlasResources) { }
    }

    /// <inheritdoc cref="IRabbitMobView"/>
    [UsedImplicitly]
    public class RabbitMobView : BreedableMobEntityView, IRabbitMobView
    {
        /// <inheritdoc/>
        protected override int MaxSkinIndex => 5;

        /// <inheritdoc/>
        protected override string TextureName => "Rabbit";

        /// <summary>
        /// Passes every argument to the base; the child view supplies its own obj through here.
        /// </summary>
        public RabbitMobView([Resource("Prefabs/Entity/Rabbit", Name = "Rabbit", ScenePath = "Entities/Mobs")] TestableGameObject obj,
            IRabbitMob rabbitMapEntity, IUnityEventService unityEventService,
            IEntityMovementInterpolator movementInterpolator, IAtlasResources atlasResources) :
            base(obj,
                rabbitMapEntity, unityEventService, movementInterpolator, atlasResources) { }
    }
}
