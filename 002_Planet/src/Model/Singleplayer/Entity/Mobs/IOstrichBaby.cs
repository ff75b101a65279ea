namespace Planet.Model.Singleplayer.Entity.Mobs
{
    /// <summary>
    /// The young of an ostrich.
    /// </summary>
    public interface IOstrichBaby : IChick
    {
    }
}
