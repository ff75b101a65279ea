namespace Planet.Controller.Game.HUD.Stats.OxygenStats
{
    /// <summary>
    /// Oxygen stat, shown while the player is under water.
    /// </summary>
    public interface IOxygenStatsController : IStatsController
    {
    }
}
