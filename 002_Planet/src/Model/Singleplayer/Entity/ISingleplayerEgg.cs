namespace Planet.Model.Singleplayer.Entity
{
    /// <summary>
    /// A thrown egg; it may hatch a chick where it breaks.
    /// </summary>
    public interface ISingleplayerEgg : ISingleplayerProjectileEntity
    {
    }
}
