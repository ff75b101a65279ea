namespace Planet.Service.Singleplayer.AITask
{
    /// <summary>
    /// Stops the creeper next to its target and lights its fuse.
    /// </summary>
    public interface IEntityAICreeperExplosion : IEntityAIBase
    {
    }
}
