/*
 * Armor stats controller that forwards the absorption-dependent vertical offset to its view.
 */
using Planet.View.Game.HUD;
using Planet.View.Game.HUD.Stats.ArmorStats;

namespace Planet.Controller.Game.HUD.Stats.ArmorStats
{
    internal class ArmorStatsController : StatsController, IArmorStatsController
    {
        private readonly IArmorStatsView _view;

        public ArmorStatsController(IArmorStatsView view)
            : base(view) 
        {
            _view = view;
        }

        public void SetVerticalOffset(bool isAbsorptionEnabled)
        {
            _view.SetVerticalOffset(isAbsorptionEnabled);
        }

        public override void ShowView()
        {
            // The view is shown only when the current value is not zero, so zero armor is not
            // shown by this call.
            if (CurrentValue != 0)
            {
                base.ShowView();
            }
        }
    }
}
