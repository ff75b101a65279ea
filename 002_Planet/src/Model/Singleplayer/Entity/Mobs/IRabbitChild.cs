namespace Planet.Model.Singleplayer.Entity.Mobs
{
    /// <summary>
    /// The young of a rabbit.
    /// </summary>
    public interface IRabbitChild : IRabbit
    {
    }
}
