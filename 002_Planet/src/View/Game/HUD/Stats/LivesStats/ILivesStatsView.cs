namespace Planet.View.Game.HUD.Stats.LivesStats
{
    /// <summary>
    /// HUD bar of the player's hearts; it turns green while poisoned.
    /// </summary>
    public interface ILivesStatsView : IPoisonableStatsBase
    {
    }
}
