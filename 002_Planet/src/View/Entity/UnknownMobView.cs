/*
 * Shows an IUnknownMob with a generic prefab and a nameplate. The nameplate text is always the
 * localized UpdateGame message, drawn in white.
 */
using static Planet.Enums.LangResources;
using Planet.Model.Atlas;
using Planet.Model.Entity;
using Planet.View.Entity.Interpolation;
using UnityEngine;
using Zenjector;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Entity
{
    public interface IUnknownMobView : IMobEntityView
    {
    }

    public class UnknownMobView : MobEntityHierarchyView, IUnknownMobView, IEntityNickname
    {
        public UnknownMobView([Resource("Prefabs/Entity/UnknownMob", Name = "UnknownMob", ScenePath = "Entities/Mobs")]
            TestableGameObject obj, IUnknownMob mob, IUnityEventService eventService,
            IEntityMovementInterpolator movementInterpolator, IAtlasResources atlasResources)
            : base(obj, mob, eventService, movementInterpolator, atlasResources)
        {
        }

        public bool IsOverlay => false;

        public string Name => Messages.UpdateGame;

        public Color NameColor => Color.white;

        /// <summary>
        /// The nameplate sits at the entity's position raised by its height. For example, height 2
        /// at (0, 64, 0) gives (0, 66, 0).
        /// </summary>
        public Vector3 WorldPosition => MapEntity.Position + new Vector3(0, MapEntity.Height, 0);
    }
}
