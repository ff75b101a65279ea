namespace Planet.Controller.Game.HUD.Stats.HungerStats
{
    /// <summary>
    /// Hunger stat; drawn poisoned while the player has food poisoning.
    /// </summary>
    public interface IHungerStatsController : IPoisonableStatsController
    {
    }
}
