namespace Planet.Model.Singleplayer.Entity.Mobs
{
    /// <summary>
    /// The young of a pig.
    /// </summary>
    public interface IPiglet : IPig
    {
    }
}
