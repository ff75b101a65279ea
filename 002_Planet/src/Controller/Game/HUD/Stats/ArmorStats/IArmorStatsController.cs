/*
 * Stats controller contract that adds a vertical offset chosen by whether absorption is enabled.
 */
namespace Planet.Controller.Game.HUD.Stats.ArmorStats
{
    public interface IArmorStatsController : IStatsController
    {
        void SetVerticalOffset(bool isAbsorptionEnabled);
    }
}
