/*
 * Lives bar controller; it adds nothing to PoisonableStatsController apart from taking a lives
 * view, which supplies the display.
 */
using Planet.Service.Achievement;
using Planet.View.Game.HUD.Stats.HungerStats;
using Planet.View.Game.HUD.Stats.LivesStats;
using UnityEngine;

namespace Planet.Controller.Game.HUD.Stats.LivesStats
{
    internal class LivesStatsController : PoisonableStatsController, ILivesStatsController
    {
        public LivesStatsController(ILivesStatsView view)
            : base(view) 
        {
        }
    }
}
