/*
 * Shows a fireball as a thrown entity. It supplies its texture name but leaves texture setup and
 * tinting empty. After each server update it plays the particle effect once the entity counts as
 * stuck but is not yet stuck on the client.
 */
using Planet.Model.Atlas;
using Planet.Model.Entity;
using Planet.Service.Tools;
using Planet.View.Entity.Interpolation;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Entity
{
    public class FireballEntityView : ThrowableEntityView, IFireballEntityView
    {
        protected override string TextureName
        {
            get { return "Fireball"; }
        }

        public FireballEntityView(
            [Resource("Prefabs/Entity/Fireball", ScenePath = "Entities/ThrowableItems")]
            TestableGameObject obj, 
            IFireballEntity fireballEntity,
            IUnityEventService eventService, IAtlasResources atlasResources, IToolsService toolsService, IEntityMovementInterpolator movementInterpolator) :
            base(obj, fireballEntity, eventService, atlasResources, toolsService, movementInterpolator)
        {
        }

        /// <summary>
        /// Colour requests have no effect on this view.
        /// </summary>
        public override void SetColor(Color color) {}

        protected override void SetTexture()
        {
            
        }

        /// <summary>
        /// The base update runs first, so IsStuck reflects the new server data before the check.
        /// The particle plays only while IsStuck is set and IsStuckOnClient is not.
        /// </summary>
        public override void UpdateEntityInfo(protocol.pMapEntity mapEntity)
        {
            base.UpdateEntityInfo(mapEntity);
            if (IsStuck && !IsStuckOnClient)
            {
                PlayParticle();
            }
        }
    }
}
