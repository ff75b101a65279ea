namespace Planet.View.Game.HUD.Stats.OxygenStats
{
    /// <summary>
    /// HUD bar of the air left under water.
    /// </summary>
    public interface IOxygenStatsView : IStatsViewBase
    {
    }
}
