/*
 * Absorption icon row, anchored to the hotbar's top-left edge one row above lives. It uses the
 * base fill of two points per icon. While the view is shown, it is hidden for values of zero or
 * less.
 */
using Planet.Service.Localization;
using Planet.Tools.NGUIExtensions;
using Planet.View.Game.HotbarView;
using Zenjector;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Game.HUD.Stats.LivesStats
{
    internal class AbsorptionStatsView : StatsViewBase, IAbsorptionStatsView
    {
        private readonly IHotbarView _hotbarView;

        private int _lastValue;

        public AbsorptionStatsView(
            [Resource("Prefabs/View/Game/HUD/Stats/AbsorptionStats", ScenePath = "UIRoot/Game/HUD")] TestableGameObject obj,
            IHotbarView hotbarView,
            ILocalizationService localizationService)
            : base(obj, "absorption", localizationService)
        {
            _hotbarView = hotbarView;
        }

        public override void SetScale(int freeSize)
        {
            base.SetScale(freeSize);
            // The bottom sits at 6 + height, directly on top of the lives row.
            Widget.SetUnifiedAnchor(_hotbarView.Widget.cachedTransform,
                                    new[] {0, Widget.width, DistanceFromHotbar + Widget.height, DistanceFromHotbar + 2*Widget.height},
                                    NGUIExtensions.AnchorRelative.TopLeft);
        }

        public override void SetValue(int val)
        {
            // A repeated value returns early, so Enabled is not reapplied.
            if (val == CurrentValue)
            {
                return;
            }

            CurrentValue = val;
            _lastValue = val;
            bool isEnabled = val > 0;
            if (!isEnabled || _lastValue != 0)
            {
                // Visibility changes only while the view is shown; otherwise only the value is
                // stored.
                if (IsShown)
                {
                    Enabled = isEnabled;
                }
            }

            if (isEnabled)
            {
                // For zero or less the sprites keep their previous names, and only visibility
                // changes.
                base.SetValue(val);
            }
        }
    }
}
