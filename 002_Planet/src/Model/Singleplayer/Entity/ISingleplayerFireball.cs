namespace Planet.Model.Singleplayer.Entity
{
    /// <summary>
    /// A fireball that sets fire where it hits.
    /// </summary>
    public interface ISingleplayerFireball : ISingleplayerProjectileEntity
    {
    }
}
