namespace Planet.Service.Singleplayer.AITask
{
    /// <summary>
    /// Targets the entity that the owner of a tamed mob has attacked.
    /// </summary>
    public interface IEntityAIOwnerHurtTarget : IEntityAITarget
    {
    }
}
