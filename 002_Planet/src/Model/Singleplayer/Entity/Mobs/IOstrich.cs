namespace Planet.Model.Singleplayer.Entity.Mobs
{
    /// <summary>
    /// An ostrich; it behaves as a chicken does.
    /// </summary>
    public interface IOstrich : IChicken
    {
    }
}
