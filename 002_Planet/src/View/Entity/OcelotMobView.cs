using Planet.Model.Atlas;
using Planet.Model.Entity;
using Planet.View.Entity.Interpolation;
using Zenjector;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Entity
{
    /// <summary>
    /// Tamable ocelot view; sitting comes from the tamable base, the skin from the server's colour.
    /// </summary>
    public class OcelotMobView : TamableMobEntityView, IOcelotMobView
    {
        /// <summary>
        /// Skin set: the wild ocelot and the cat skins a tamed one may wear.
        /// </summary>
        protected override int MaxSkinIndex => 3;

        protected override string TextureName => "Ocelot";

        public OcelotMobView([Resource("Prefabs/Entity/Ocelot", Name = "Ocelot", ScenePath = "Entities/Mobs")]
            TestableGameObject obj,
            IOcelotMob ocelotMob,
            IUnityEventService eventService,
            IEntityMovementInterpolator movementInterpolator,
            IAtlasResources atlasResources)
            : base(obj, ocelotMob, eventService, movementInterpolator, atlasResources)
        {
        }
    }
}
