namespace Planet.Service.Singleplayer.AITask
{
    /// <summary>
    /// Makes the path navigator avoid sunlit blocks while the sun is up.
    /// </summary>
    public interface IEntityAIRestrictSun : IEntityAIBase
    {
    }
}
