namespace Planet.Service.Singleplayer.AITask
{
    /// <summary>
    /// Breaks a closed wooden door on the mob's path.
    /// </summary>
    public interface IEntityAIBreakDoor : IEntityAIDoorInteract
    {
    }
}
