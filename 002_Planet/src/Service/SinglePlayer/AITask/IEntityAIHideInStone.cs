namespace Planet.Service.Singleplayer.AITask
{
    /// <summary>
    /// Wanders and now and then hides the mob inside the block under it.
    /// </summary>
    public interface IEntityAIHideInStone : IEntityAIWander
    {
    }
}
