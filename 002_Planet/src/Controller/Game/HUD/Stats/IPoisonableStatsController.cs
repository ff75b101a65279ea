/*
 * Adds an overload of IStatsController.SetValue that takes highLighted and isPoisoned flags, with
 * isPoisoned defaulting to false.
 */
namespace Planet.Controller.Game.HUD.Stats
{
    public interface IPoisonableStatsController : IAnimatingStatsController
    {
        void SetValue(int val, bool highLighted, bool isPoisoned = false);
    }
}
