namespace Planet.Service.Singleplayer.AITask
{
    /// <summary>
    /// Looks for shade while the mob burns in sunlight.
    /// </summary>
    public interface IEntityAIFleeSun : IEntityAIBase
    {
    }
}
