namespace Planet.Model.Singleplayer.Entity.Mobs
{
    /// <summary>
    /// A baby zombie: small and quick.
    /// </summary>
    public interface IZombieBaby : IZombie
    {
    }
}
