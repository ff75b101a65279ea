namespace Planet.Service.Singleplayer.AITask
{
    /// <summary>
    /// Walks to a grown crop and eats it.
    /// </summary>
    public interface IEntityAIRaidFarm : IEntityAIMoveToBlock
    {
    }
}
