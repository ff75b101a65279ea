namespace Planet.Service.Singleplayer.AITask
{
    /// <summary>
    /// Walks to a chest, furnace or bed and sits on it.
    /// </summary>
    public interface IEntityAIOcelotSit : IEntityAIMoveToBlock
    {
    }
}
