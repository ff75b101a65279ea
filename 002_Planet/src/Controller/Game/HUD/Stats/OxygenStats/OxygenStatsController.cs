/*
 * Oxygen bar controller that uses the plain StatsController behaviour with an oxygen view.
 */
using Planet.View.Game.HUD.Stats.OxygenStats;

namespace Planet.Controller.Game.HUD.Stats.OxygenStats
{
    internal class OxygenStatsController : StatsController, IOxygenStatsController
    {
        public OxygenStatsController(IOxygenStatsView view)
            : base(view) 
        {
        }
    }
}
