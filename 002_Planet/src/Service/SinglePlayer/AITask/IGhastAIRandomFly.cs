namespace Planet.Service.Singleplayer.AITask
{
    /// <summary>
    /// Flies a ghast to random spots around it.
    /// </summary>
    public interface IGhastAIRandomFly : IEntityAIBase
    {
    }
}
