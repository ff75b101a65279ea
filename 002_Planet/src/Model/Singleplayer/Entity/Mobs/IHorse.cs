namespace Planet.Model.Singleplayer.Entity.Mobs
{
    /// <summary>
    /// A horse that can be bred.
    /// </summary>
    public interface IHorse : IAgeableEntity
    {
    }
}
