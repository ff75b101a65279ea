namespace Planet.Service.Singleplayer.AITask
{
    /// <summary>
    /// Shoots fireballs at the ghast's target.
    /// </summary>
    public interface IGhastAIFireballAttack : IEntityAIBase
    {
    }
}
