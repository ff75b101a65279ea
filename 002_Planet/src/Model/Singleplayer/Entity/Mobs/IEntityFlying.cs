namespace Planet.Model.Singleplayer.Entity.Mobs
{
    /// <summary>
    /// A hostile creature that flies instead of walking.
    /// </summary>
    public interface IEntityFlying : IAggresiveMob
    {
    }
}
