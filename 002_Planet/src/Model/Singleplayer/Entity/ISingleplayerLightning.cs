namespace Planet.Model.Singleplayer.Entity
{
    /// <summary>
    /// A lightning strike.
    /// </summary>
    public interface ISingleplayerLightning : ISingleplayerEntity
    {
    }
}
