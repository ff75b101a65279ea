namespace Planet.View.Game.HUD.Stats.HungerStats
{
    /// <summary>
    /// HUD bar of the player's hunger; it changes colour while poisoned.
    /// </summary>
    public interface IHungerStatsView : IPoisonableStatsBase
    {
    }
}
