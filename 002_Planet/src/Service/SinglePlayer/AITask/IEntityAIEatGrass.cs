namespace Planet.Service.Singleplayer.AITask
{
    /// <summary>
    /// Eats the grass under the mob or in front of it.
    /// </summary>
    public interface IEntityAIEatGrass : IEntityAIBase
    {
    }
}
