namespace Planet.Model.Singleplayer.Entity.Mobs
{
    /// <summary>
    /// A turkey that can be bred.
    /// </summary>
    public interface ITurkey : IAgeableEntity
    {
    }
}
