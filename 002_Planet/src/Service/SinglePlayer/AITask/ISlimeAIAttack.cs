namespace Planet.Service.Singleplayer.AITask
{
    /// <summary>
    /// Hops a slime towards its attack target.
    /// </summary>
    public interface ISlimeAIAttack : IEntityAIHop
    {
    }
}
