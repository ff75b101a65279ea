namespace Planet.Service.Singleplayer.AITask
{
    /// <summary>
    /// Turns the mob to a random direction now and then.
    /// </summary>
    public interface IEntityAIRandomFace : IEntityAIBase
    {
    }
}
