/*
 * Absorption stats controller whose only rule of its own is that ShowView skips the base show
 * while the current value is zero.
 */
using Planet.View.Game.HUD.Stats.LivesStats;

namespace Planet.Controller.Game.HUD.Stats.LivesStats
{
    internal class AbsorptionStatsController : StatsController, IAbsorptionStatsController
    {
        public AbsorptionStatsController(IAbsorptionStatsView view) 
            : base(view)
        {
        }

        public override void ShowView()
        {
            if (CurrentValue != 0)
            {
                base.ShowView();
            }
        }
    }
}
