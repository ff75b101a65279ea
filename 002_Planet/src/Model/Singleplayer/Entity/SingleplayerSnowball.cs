/*
 * A plain projectile with a 0.25 by 0.25 hitbox and a speed cap of 2.2 that keeps the base damage
 * of 0. A hit still makes the damage call, with zero, and then destroys the snowball.
 */
using Planet.Enums;
using Planet.Model.Entity;
using Planet.Service.Singleplayer.Physics;
using Planet.Service.Tools;

namespace Planet.Model.Singleplayer.Entity
{
    public class SingleplayerSnowball : SingleplayerProjectileEntity, ISingleplayerSnowball
    {
        public override EntityType EntityType => EntityType.Snowball;
        protected override float MaxVelocity => 2.2f;
        public override float Height => 0.25f;
        public override float Width => 0.25f;

        public SingleplayerSnowball(Model.Map.IMap map, IToolsService toolsService, IMovingProjectileEntityComponent movingProjectileEntityComponent, IEntityPhysicsService entityPhysicsService) : base(map, toolsService, movingProjectileEntityComponent, entityPhysicsService)
        {
        }
    }
}
