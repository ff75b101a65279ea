using Planet.Service.Singleplayer;

namespace Planet.Model.Singleplayer.Entity.Mobs
{
    /// <summary>
    /// A skeleton that shoots arrows.
    /// </summary>
    public interface ISkeleton : IAggresiveMob, IRangedAttackMob
    {
    }
}
