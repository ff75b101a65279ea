namespace Planet.Service.Singleplayer.AITask
{
    /// <summary>
    /// Plays an idle animation now and then.
    /// </summary>
    public interface IEntityAILookIdle : IEntityAIBase
    {
    }
}
