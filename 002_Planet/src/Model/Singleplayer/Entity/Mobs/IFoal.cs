namespace Planet.Model.Singleplayer.Entity.Mobs
{
    /// <summary>
    /// The young of a horse.
    /// </summary>
    public interface IFoal : IHorse
    {
    }
}
