namespace Planet.Model.Singleplayer.Entity.Mobs
{
    /// <summary>
    /// The young of a cow.
    /// </summary>
    public interface ICalf : ICow
    {
    }
}
