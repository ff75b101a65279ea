namespace Planet.Model.Singleplayer.Entity.Mobs
{
    /// <summary>
    /// An iron golem; it serves the player who built it.
    /// </summary>
    public interface IIronGolem : ITameableEntity
    {
    }
}
