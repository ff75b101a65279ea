/*
 * Shows a baby zombie as a zombie view with its own prefab, skin texture and up to three skins. It
 * also returns a half-size correction on each axis for the weapon it holds.
 */
using Planet.Model.Atlas;
using Planet.Model.Audio;
using Planet.Model.Entity;
using Planet.Model.Map.Item;
using Planet.Model.Options;
using Planet.View.Entity.Interpolation;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Entity
{
    public class ZombieBabyMobView : ZombieMobView, IZombieBabyMobView
    {
        /// <summary>
        /// Static and shared by all instances: 0.5 on x, y and z, returned through
        /// GetWeaponScaleCorrection.
        /// </summary>
        private static readonly Vector3 WeaponScaleCorrection = new Vector3(0.5f, 0.5f, 0.5f);

        protected override Vector3 GetWeaponScaleCorrection => WeaponScaleCorrection;

        /// <summary>
        /// Skin indexes 0, 1 and 2 are valid for the ZombieBaby texture.
        /// </summary>
        protected override int MaxSkinIndex => 2;

        protected override string TextureName => "ZombieBaby";

        public ZombieBabyMobView([Resource("Prefabs/Entity/ZombieBaby", Name = "ZombieBaby", ScenePath = "Entities/Mobs")] 
            TestableGameObject obj,
            IZombieBabyMob zombieBabyMapEntity,
            IEntityMovementInterpolator movementInterpolator,
            IUnityEventService eventService,
            IItemSet itemSet,
            IAtlasResources atlasResources,
            IToolMeshFactory toolMeshFactory,
            IAudio audio,
            IOptions options)
            : base(obj, zombieBabyMapEntity, movementInterpolator, eventService, itemSet, atlasResources, toolMeshFactory, audio, options)
        {
        }
    }
}
