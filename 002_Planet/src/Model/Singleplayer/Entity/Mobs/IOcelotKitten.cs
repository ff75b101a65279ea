namespace Planet.Model.Singleplayer.Entity.Mobs
{
    /// <summary>
    /// The young of an ocelot.
    /// </summary>
    public interface IOcelotKitten : IOcelot
    {
    }
}
