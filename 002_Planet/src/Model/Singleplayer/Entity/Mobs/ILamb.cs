namespace Planet.Model.Singleplayer.Entity.Mobs
{
    /// <summary>
    /// The young of a sheep.
    /// </summary>
    public interface ILamb : ISheep
    {
    }
}
