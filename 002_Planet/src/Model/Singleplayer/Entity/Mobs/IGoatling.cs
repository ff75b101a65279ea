namespace Planet.Model.Singleplayer.Entity.Mobs
{
    /// <summary>
    /// The young of a goat.
    /// </summary>
    public interface IGoatling : IGoat
    {
    }
}
