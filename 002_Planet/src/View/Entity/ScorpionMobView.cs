/*
 * Ties the scorpion model to a view from the scorpion prefab. It derives from the hierarchy mob
 * base instead of the breedable one, with a maximum skin index of 2 and the texture name
 * "Scorpion".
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
    /// <inheritdoc cref="IScorpionMobView"/>
    [UsedImplicitly]
    public class ScorpionMobView : MobEntityHierarchyView, IScorpionMobView
    {
        /// <inheritdoc cref="MaxSkinIndex" path="summary" />
        protected override int MaxSkinIndex => 2;

        /// <inheritdoc/>
        protected override string TextureName => "Scorpion";

        /// <summary>
        /// Unlike the pig and rabbit views, this Resource attribute sets no Name, only the prefab
        /// path and scene path.
        /// </summary>
        public ScorpionMobView([Resource("Prefabs/Entity/Scorpion", ScenePath = "Entities/Mobs")] TestableGameObject obj,
            IScorpionMob scorpionMob, IUnityEventService eventService, IEntityMovementInterpolator movementInterpolator,
            IAtlasResources atlasResources) : base(obj, scorpionMob, eventService, movementInterpolator, atlasResources) { }
    }
}
