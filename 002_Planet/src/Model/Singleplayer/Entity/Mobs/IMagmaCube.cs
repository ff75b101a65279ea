namespace Planet.Model.Singleplayer.Entity.Mobs
{
    /// <summary>
    /// A magma cube: a slime of the nether that fire does not hurt.
    /// </summary>
    public interface IMagmaCube : ISlime
    {
    }
}
