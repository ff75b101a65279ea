namespace Planet.Model.Singleplayer.Entity
{
    /// <summary>
    /// A ghast's fireball, which also explodes.
    /// </summary>
    public interface ISingleplayerGhastFireball : ISingleplayerFireball
    {
    }
}
