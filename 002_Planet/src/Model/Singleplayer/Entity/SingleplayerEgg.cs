/*
 * An egg projectile that may spawn a baby animal at its position when it is destroyed, then runs
 * the base destruction. An ostrich baby is spawned if the chunk's biome at [15][15] is one of the
 * listed dry biomes, otherwise a chick. The baby comes from the entity factory with a new id and
 * growing age 24000, and is added to the physics service.
 */
using System;
using Planet.Enums;
using Planet.Model.Entity;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Scripts.Enums;
using Planet.Service.Singleplayer;
using Planet.Service.Singleplayer.Physics;
using Planet.Service.Tools;
using Planet.Tools;
using Planet.Tools.Extensions;
using protocol;
using UnityEngine;

namespace Planet.Model.Singleplayer.Entity
{
    public class SingleplayerEgg : SingleplayerProjectileEntity, ISingleplayerEgg
    {
        private readonly ISingleplayerEntityFactory _singleplayerEntityFactory;

        protected override float MaxVelocity => 2.2f;

        public SingleplayerEgg(IMap map, IToolsService toolsService, IMovingProjectileEntityComponent movingProjectileEntityComponent,
            IEntityPhysicsService entityPhysicsService, ISingleplayerEntityFactory singleplayerEntityFactory)
            : base(map, toolsService, movingProjectileEntityComponent, entityPhysicsService)
        {
            _singleplayerEntityFactory = singleplayerEntityFactory;
        }

        public override float Height => 0.25f;

        public override float Width => 0.25f;

        public override EntityType EntityType => EntityType.Egg;

        protected override void OnDestroy(long attackerId = long.MinValue)
        {
            // The integer Range excludes its upper bound, so results are 0–7 and the chance is 1
            // in 8.
            if (UnityEngine.Random.Range(0, 8) == 0)
            {
                var chickType = EntityType.Chick;
                // Only the biome at index [15][15] of the egg's chunk decides the type; a null
                // biome array keeps the chick.
                var biomes = Map.GetChunk(ChunkPosition).Biomes;

                if (biomes != null)
                    switch ((BiomeType) biomes[15][15])
                    {
                        case BiomeType.Desert:
                        case BiomeType.DesertHills:
                        case BiomeType.Savanna:
                        case BiomeType.Plateau:
                        case BiomeType.DesertM:
                        case BiomeType.SavannaM:
                        case BiomeType.PlateauM:
                            chickType = EntityType.OstrichBaby;
                            break;
                    }

                var ageableEntity = (IAgeableEntity) _singleplayerEntityFactory.CreateEntity(chickType);
                ageableEntity.SetPositionAndBounds(Position);
                ageableEntity.Initialize(MapEntityIdGenerator.NextId, Position, Rotation.y, chickType.ToPType(), true);
                // Set after Initialize, so this value takes precedence.
                ageableEntity.Age.GrowingAge = 24000;
                EntityPhysicsService.AddEntity(ageableEntity);
            }

            // Runs whether or not a baby spawned.
            base.OnDestroy(attackerId);
        }
    }
}
