/*
 * Applies a splash potion to the living things near it and announces the splash. Apply widens the
 * potion's bounding box by MaxDist, gathers the living entities in it from the physics service's
 * chunk lists, and adds the player when the player's box overlaps the widened box. It gives each
 * one the potion's effect, weighted by its distance from the potion, and then raises a splash
 * event at the potion's chunk and local position. Release drops the event, physics and
 * status-effect services, so Apply cannot run after it.
 */
using System.Collections.Generic;
using Planet.Model.Entity;
using Planet.Model.Map;
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Model.Singleplayer.StatusEffects;
using Planet.Service.Collision;
using Planet.Service.Network;
using Planet.Service.Singleplayer.Physics;
using Planet.Tools.Extensions;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Service.Singleplayer
{
    public class SplashService : ISplashService, IReleasable
    {
        /// <summary>
        /// Distance by which the potion's bounding box is widened on each axis before entities are
        /// searched.
        /// </summary>
        public const float MaxDist = 4.0F;

        private readonly ISingleplayerPlayerHolder _singleplayerPlayerHolder;
        private IEntityPhysicsService _entityPhysicsService;
        private IProcessEventService _processEventService;
        private IStatusEffectService _statusEffectService;

        private readonly ISingleplayerCollisionEntityService _collisionEntityService;

        public SplashService(ISingleplayerPlayerHolder singleplayerPlayerHolder,
            IProcessEventService processEventService,
            IEntityPhysicsService entityPhysicsService, IStatusEffectService statusEffectService, 
            ISingleplayerCollisionEntityService collisionEntityService)
        {
            _singleplayerPlayerHolder = singleplayerPlayerHolder;
            _processEventService = processEventService;
            _entityPhysicsService = entityPhysicsService;
            _statusEffectService = statusEffectService;
            _collisionEntityService = collisionEntityService;
        }

        /// <summary>
        /// Releases nothing of its own; it only breaks the references to the shared services and
        /// returns an empty list.
        /// </summary>
        public IList<IReleasable> Release()
        {
            _processEventService = null;
            _entityPhysicsService = null;
            _statusEffectService = null;
            return new List<IReleasable>();
        }

        public void Apply(ISingleplayerSplashPotion potion)
        {
            var bb = potion.BoundingBox;
            bb.Expand(new Vector3(MaxDist, MaxDist, MaxDist));
            // Only entities of type ILivingEntity in the physics service's chunk lists are
            // candidates.
            List<IEntity> entityList = _collisionEntityService.GetEntitiesWithinAABB(typeof(ILivingEntity), bb,
                _entityPhysicsService.EntityChunkList);
            // The player is checked on its own against the same widened box and appended when it
            // overlaps.
            if (bb.Overlaps(_singleplayerPlayerHolder.Player.BoundingBox))
            {
                entityList.Add(_singleplayerPlayerHolder.Player);
            }


            foreach (var item in entityList)
            {
                // The distance is measured from potion centre to entity position, so an entity at
                // the edge of the widened box can be farther away than MaxDist.
                var distVect = item.Position - potion.Position;

                // A non-living entity is skipped.
                if (item is ILivingEntity livingEntity)
                {
                    // Each target gets a single effect type, chosen from the potion metadata and
                    // inverted when the target's status-effect factory is in reverse mode.
                    livingEntity.ApplySplashStatusEffects(potion.Metadata, distVect.magnitude,
                        new List<protocol.pStatusEffectType>()
                        {
                            _statusEffectService.GetEffectType(0x01B6, potion.Metadata,
                                livingEntity.StatusEffectsFactory.IsReverse)
                        });
                }
            }

            // The event is sent once per potion, after all entities are handled, even when none
            // were hit.
            _processEventService.ProcessSplashEvent(EventServiceFactory.CreateSplashEvent(potion.Metadata,
                Chunk.ToChunkPosition(potion.Position3I), Chunk.ToLocalPosition(potion.Position)));
        }
    }
}
