/*
 * Contract for a projectile entity. Initialize places it with yaw, pitch and an optional stuck
 * flag, and Shoot then supplies its velocity. It also exposes its moving component and the
 * settable id of its source entity.
 */
using Planet.Controller.Environment;
using Planet.Model.Entity;
using protocol;
using UnityEngine;

namespace Planet.Model.Singleplayer.Entity
{
    public interface ISingleplayerProjectileEntity : ISingleplayerEntity
    {
        IMovingProjectileEntityComponent MovingProjectileEntityComponent { get; }
        long SourceEntityId { get; set; }
        Vector3 Velocity { get; }
        void Initialize(long id, Vector3 position, float yaw, float pitch, pMapEntityType mapEntityType,
            IEnvironmentController environmentController, bool isStuck = false);
        void Shoot(Vector3 velocity);
    }
}
