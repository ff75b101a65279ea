namespace Planet.Service.Singleplayer.AITask
{
    /// <summary>
    /// Turns a ghast towards its target or its flight direction.
    /// </summary>
    public interface IGhastAILookAround : IEntityAIBase
    {
    }
}
