/*
 * Hunger bar controller; all behaviour, including the poisoned display, comes from
 * PoisonableStatsController with a hunger view.
 */
using Planet.Service.Achievement;
using Planet.View.Game.HUD.Stats.HungerStats;
using UnityEngine;

namespace Planet.Controller.Game.HUD.Stats.HungerStats
{
    internal class HungerStatsController : PoisonableStatsController,IHungerStatsController
    {
        public HungerStatsController(IHungerStatsView view)
            : base(view) 
        {
        }
    }
}
