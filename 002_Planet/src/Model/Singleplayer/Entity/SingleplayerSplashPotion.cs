/*
 * A thrown potion that carries an integer Metadata value and saves and restores it alongside the
 * projectile state. Whenever it is destroyed, it hands itself to the splash service.
 */
using LibNbt;
using LibNbt.Tags;
using Planet.Controller.Environment;
using Planet.Enums;
using Planet.Model.Entity;
using Planet.Service.Singleplayer;
using Planet.Service.Singleplayer.Physics;
using Planet.Service.Tools;
using protocol;
using UnityEngine;

namespace Planet.Model.Singleplayer.Entity
{
    public class SingleplayerSplashPotion : SingleplayerProjectileEntity, ISingleplayerSplashPotion
    {
        private readonly ISplashService _splashService;

        public override EntityType EntityType => EntityType.SplashPotion;
        protected override float MaxVelocity => 2;

        /// <summary>
        /// Set only through Initialize or LoadEntity, and written back under the same "Metadata"
        /// key.
        /// </summary>
        public int Metadata { get; private set; }

        public SingleplayerSplashPotion(Model.Map.IMap map, IToolsService toolsService, IMovingProjectileEntityComponent movingProjectileEntityComponent, IEntityPhysicsService entityPhysicsService, ISplashService splashService) : base(map, toolsService, movingProjectileEntityComponent, entityPhysicsService)
        {
            _splashService = splashService;
        }

        public override void LoadEntity(NbtCompound entityTag)
        {
            base.LoadEntity(entityTag);
            // Read after the base load, which has already started the flight and set the entity
            // active. Metadata is filled in just after that.
            Metadata = entityTag.Get<NbtInt>("Metadata").Value;
        }

        public override void WriteEntity(NbtCompound nbtCompound)
        {
            base.WriteEntity(nbtCompound);
            nbtCompound.Tags.Add(new NbtInt("Metadata", Metadata));
        }

        public void Initialize(int metadata, long id, Vector3 position, float yaw, float pich, pMapEntityType mapEntityType, IEnvironmentController environmentController, bool isStuck = false)
        {
            base.Initialize(id, position, yaw, pich, mapEntityType, environmentController, false);
            Metadata = metadata;
        }
        
        protected override void OnDestroy(long attackerId = long.MinValue)
        {
            // The splash is applied before base teardown, while this entity still holds its
            // position and Metadata. Every destroy path triggers it, whether a hit, getting stuck
            // or anything else.
            _splashService.Apply(this);
            base.OnDestroy(attackerId);
        }
    }
}
