namespace Planet.Service.Singleplayer.AITask
{
    /// <summary>
    /// Keeps a slime afloat while it is in water or lava.
    /// </summary>
    public interface IEntityAISlimeFloat : IEntityAIBase
    {
    }
}
