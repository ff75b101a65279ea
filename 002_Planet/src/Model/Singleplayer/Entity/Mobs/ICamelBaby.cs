namespace Planet.Model.Singleplayer.Entity.Mobs
{
    /// <summary>
    /// The young of a camel.
    /// </summary>
    public interface ICamelBaby : ICalf
    {
    }
}
