/*
 * Contract for an aggressive, ranged-attacking blaze mob with a switch for being on fire.
 */
using Planet.Service.Singleplayer;

namespace Planet.Model.Singleplayer.Entity.Mobs
{
    public interface IBlaze : IAggresiveMob, IRangedAttackMob
    {
        void SetOnFire(bool onFire);
    }
}
