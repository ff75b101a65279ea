namespace Planet.Controller.Game.HUD.Stats.LivesStats
{
    /// <summary>
    /// Absorption (extra health) stat; shown only while its value is not zero.
    /// </summary>
    public interface IAbsorptionStatsController : IStatsController
    {
    }
}
