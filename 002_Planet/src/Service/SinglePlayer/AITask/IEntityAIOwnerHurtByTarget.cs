namespace Planet.Service.Singleplayer.AITask
{
    /// <summary>
    /// Targets the entity that has attacked the owner of a tamed mob.
    /// </summary>
    public interface IEntityAIOwnerHurtByTarget : IEntityAITarget
    {
    }
}
