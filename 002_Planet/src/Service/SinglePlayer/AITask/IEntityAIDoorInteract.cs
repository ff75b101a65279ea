namespace Planet.Service.Singleplayer.AITask
{
    /// <summary>
    /// Finds a wooden door on the mob's path and keeps it until the mob has passed it.
    /// </summary>
    public interface IEntityAIDoorInteract : IEntityAIBase
    {
    }
}
