/*
 * Stats controller contract that adds a single parameterless PlayAnimation call.
 */
namespace Planet.Controller.Game.HUD.Stats
{
    public interface IAnimatingStatsController : IStatsController
    {
        void PlayAnimation();
    }
}
