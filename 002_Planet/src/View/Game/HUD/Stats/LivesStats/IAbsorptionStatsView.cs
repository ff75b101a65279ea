namespace Planet.View.Game.HUD.Stats.LivesStats
{
    /// <summary>
    /// HUD bar of the extra hearts given by absorption.
    /// </summary>
    public interface IAbsorptionStatsView : IStatsViewBase
    {
    }
}
