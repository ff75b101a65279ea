/*
 * Shows a wolfling by reusing all of the wolf view's behavior, from collar to tail and skins, with
 * its own prefab.
 */
using Planet.Model.Atlas;
using Planet.Model.Entity;
using Planet.View.Entity.Interpolation;
using UnityEngine;
using Zenjector;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Entity
{
    public class WolflingMobView : WolfMobView, IWolflingMobView
    {
        /// <summary>
        /// Only the prefab resource differs; every dependency passes straight to WolfMobView.
        /// </summary>
        public WolflingMobView(
            [Resource("Prefabs/Entity/Wolfling", Name = "Wolfling", ScenePath = "Entities/Mobs")] TestableGameObject obj,
            IWolflingMob wolfling,
            IUnityEventService eventService,
            IEntityMovementInterpolator movementInterpolator,
            IAtlasResources atlasResources)
            : base(obj, wolfling, eventService, movementInterpolator, atlasResources)
        {

        }
    }
}
