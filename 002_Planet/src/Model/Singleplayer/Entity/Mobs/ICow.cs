namespace Planet.Model.Singleplayer.Entity.Mobs
{
    /// <summary>
    /// A cow that can be bred and milked.
    /// </summary>
    public interface ICow : IAgeableEntity
    {
    }
}
