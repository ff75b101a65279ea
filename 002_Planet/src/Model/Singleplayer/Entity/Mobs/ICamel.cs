namespace Planet.Model.Singleplayer.Entity.Mobs
{
    /// <summary>
    /// A camel; it behaves as a cow does.
    /// </summary>
    public interface ICamel : ICow
    {
    }
}
