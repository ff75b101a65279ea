namespace Planet.Controller.Game.HUD.Stats.LivesStats
{
    /// <summary>
    /// Health stat; drawn poisoned while the player is poisoned.
    /// </summary>
    public interface ILivesStatsController : IPoisonableStatsController
    {
    }
}
