/*
 * Splash-potion projectile contract whose Initialize overload puts a metadata value, later read
 * from Metadata, ahead of the projectile arguments.
 */
using Planet.Controller.Environment;
using protocol;
using UnityEngine;

namespace Planet.Model.Singleplayer.Entity
{
    public interface ISingleplayerSplashPotion : ISingleplayerProjectileEntity
    {
        int Metadata { get; }
        void Initialize(int metadata, long id, Vector3 position, float yaw, float pich, pMapEntityType mapEntityType,
            IEnvironmentController environmentController, bool isStuck = false);
    }
}
