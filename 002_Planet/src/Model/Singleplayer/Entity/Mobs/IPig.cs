namespace Planet.Model.Singleplayer.Entity.Mobs
{
    /// <summary>
    /// A pig that can be bred.
    /// </summary>
    public interface IPig : IAgeableEntity
    {
    }
}
