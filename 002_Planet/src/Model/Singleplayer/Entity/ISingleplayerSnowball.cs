namespace Planet.Model.Singleplayer.Entity
{
    /// <summary>
    /// A thrown snowball.
    /// </summary>
    public interface ISingleplayerSnowball : ISingleplayerProjectileEntity
    {
    }
}
