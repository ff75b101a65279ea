namespace Planet.Service.Singleplayer.AITask
{
    /// <summary>
    /// Keeps the mob afloat by jumping while it is in water or lava.
    /// </summary>
    public interface IEntityAISwimming : IEntityAIBase
    {
    }
}
