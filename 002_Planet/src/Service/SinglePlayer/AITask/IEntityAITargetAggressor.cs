namespace Planet.Service.Singleplayer.AITask
{
    /// <summary>
    /// Targets the nearest entity of the given type that has attacked the mob.
    /// </summary>
    public interface IEntityAITargetAggressor : IEntityAINearestAttackableTarget
    {
    }
}
