namespace Planet.Model.Singleplayer.Entity.Mobs
{
    /// <summary>
    /// A hostile creature with a pumpkin for a head.
    /// </summary>
    public interface IPumpkinHead : IAggresiveMob
    {
    }
}
