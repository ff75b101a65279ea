/*
 * A fireball variant that does 6 damage instead of 5. When it is destroyed without an attacker id,
 * it triggers an explosion of power 2 and publishes an explosion event carrying its chunk and
 * in-chunk position.
 */
using Planet.Enums;
using Planet.Model.Entity;
using Planet.Model.Map;
using Planet.Service.Network;
using Planet.Service.Singleplayer;
using Planet.Service.Singleplayer.Physics;
using Planet.Service.Tools;
using protocol;
using UnityEngine;

namespace Planet.Model.Singleplayer.Entity
{
    public class SingleplayerGhastFireball : SingleplayerFireball, ISingleplayerGhastFireball
    {
        private readonly IExplosionService _explosionService;
        private readonly IProcessEventService _processEventService;

        public override EntityType EntityType => EntityType.GhastFireball;

        public SingleplayerGhastFireball(Model.Map.IMap map, IToolsService toolsService, IMovingFireballComponent movingFireballComponent, IEntityPhysicsService entityPhysicsService, 
            IExplosionService explosionService, IProcessEventService processEventService) : base(map, toolsService, movingFireballComponent, entityPhysicsService)
        {
            _explosionService = explosionService;
            _processEventService = processEventService;
        }

        protected override int GetDamage(ISingleplayerEntity target, bool playerShooting)
        {
            return 6;
        }

        protected override void OnDestroy(long attackerId = long.MinValue)
        {
            // Every destroy path shown for fireballs calls OnDestroy with no argument: hitting an
            // entity, getting stuck, and timing out. Those paths leave attackerId at long.MinValue
            // and explode. A destroy that passes a real attacker id skips the explosion.
            if (attackerId == long.MinValue)
            {
                // The event position is split into chunk X/Z plus a position local to that chunk,
                // matching the pMapPosition layout.
                var localPosition = Chunk.ToLocalPosition(Position);
                _explosionService.DoExplosion(this, 2);
                _processEventService.ProcessExplosionEvent(new pExplosionEvent
                {
                    position = new pMapPosition
                    {
                        chunk_position = new pChunkPosition
                        {
                            x = ChunkPosition.X, 
                            z = ChunkPosition.Z
                        },
                        x = localPosition.x,
                        y = localPosition.y,
                        z = localPosition.z
                    }
                });
            }
            
            // Runs after the explosion, so base teardown happens last: fire when stuck, unhooking
            // the hit handler, and disabling.
            base.OnDestroy(attackerId);
        }
    }
}
