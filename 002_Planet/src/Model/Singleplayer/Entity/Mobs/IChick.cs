namespace Planet.Model.Singleplayer.Entity.Mobs
{
    /// <summary>
    /// The young of a chicken.
    /// </summary>
    public interface IChick : IChicken
    {
    }
}
