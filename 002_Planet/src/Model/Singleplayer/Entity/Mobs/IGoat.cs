namespace Planet.Model.Singleplayer.Entity.Mobs
{
    /// <summary>
    /// A goat that can be bred.
    /// </summary>
    public interface IGoat : IAgeableEntity
    {
    }
}
