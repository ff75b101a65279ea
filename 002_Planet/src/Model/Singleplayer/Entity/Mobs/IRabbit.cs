namespace Planet.Model.Singleplayer.Entity.Mobs
{
    /// <summary>
    /// A rabbit that can be bred.
    /// </summary>
    public interface IRabbit : IAgeableEntity
    {
    }
}
