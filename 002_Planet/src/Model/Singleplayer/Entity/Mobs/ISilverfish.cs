namespace Planet.Model.Singleplayer.Entity.Mobs
{
    /// <summary>
    /// A silverfish: a small hostile creature that hides in stone.
    /// </summary>
    public interface ISilverfish : IAggresiveMob
    {
    }
}
