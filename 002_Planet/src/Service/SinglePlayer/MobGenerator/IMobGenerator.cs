/*
 * Declares a releasable mob source: an environment controller is set, InitMob takes a survival
 * flag, GetMob returns an IMob, ReleaseMob takes no argument, and CreateMobPack takes a pack size.
 */
using Planet.Controller.Environment;
using Planet.Model.Singleplayer.Entity;
using Zenjector.Interface;

namespace Planet.Service.Singleplayer.MobGenerator
{
    public interface IMobGenerator : IReleasable
    {
        void CreateMobPack(int packSize);
        IMob GetMob();
        void InitMob(bool isSurvival);
        void ReleaseMob();
        void SetEnvironmentController(IEnvironmentController environmentController);
    }
}
