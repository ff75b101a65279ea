namespace Planet.Model.Singleplayer.Entity.Mobs
{
    /// <summary>
    /// The young of a wolf.
    /// </summary>
    public interface IWolfling : IWolf
    {
    }
}
