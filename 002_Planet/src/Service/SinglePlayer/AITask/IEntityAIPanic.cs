namespace Planet.Service.Singleplayer.AITask
{
    /// <summary>
    /// Runs away from a threat for a while at raised speed.
    /// </summary>
    public interface IEntityAIPanic : IEntityAIBase
    {
    }
}
