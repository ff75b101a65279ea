namespace Planet.Model.Singleplayer.Entity.Mobs
{
    /// <summary>
    /// A zombie.
    /// </summary>
    public interface IZombie : IAggresiveMob
    {
    }
}
