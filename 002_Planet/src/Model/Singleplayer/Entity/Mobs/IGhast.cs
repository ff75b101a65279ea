using Planet.Service.Singleplayer;

namespace Planet.Model.Singleplayer.Entity.Mobs
{
    /// <summary>
    /// A ghast: a flying creature that shoots fireballs.
    /// </summary>
    public interface IGhast : IEntityFlying, IRangedAttackMob
    {
    }
}
