/*
 * Armor icon row, anchored to the hotbar's top-left edge above the lives row. It is hidden while
 * the value is zero or less. Show and Close keep _shown current, and SetValue toggles Enabled only
 * while the view is shown. SetVerticalOffset lifts the row one more step when the absorption row
 * is visible, and SetScale resets it to the position with one row below.
 */
using Planet.Service.Localization;
using Planet.Tools.NGUIExtensions;
using Planet.View.Game.HotbarView;
using Zenjector;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Game.HUD.Stats.ArmorStats
{
    public class ArmorStatsView : StatsViewBase, IArmorStatsView
    {
        private readonly IHotbarView _hotbarView;
        private int _lastValue;
        private bool _shown;

        public ArmorStatsView(
            [Resource("Prefabs/View/Game/HUD/Stats/ArmorStats", ScenePath = "UIRoot/Game/HUD")] TestableGameObject obj,
            IHotbarView hotbarView,
            ILocalizationService localizationService)
            : base(obj, "armor", localizationService)
        {
            _hotbarView = hotbarView;
        }

        public void SetVerticalOffset(bool isAbsorptionEnabled)
        {
            // Counts the rows beneath the armor row. With height 20, one row gives bottom 26 and
            // top 46, and two rows give 46 and 66.
            int indicatorsCount = isAbsorptionEnabled ? 2 : 1;
            Widget.SetUnifiedAnchor(_hotbarView.Widget.cachedTransform,
                                    new[]
                                    {
                                        0, Widget.width, DistanceFromHotbar + indicatorsCount*Widget.height,
                                        DistanceFromHotbar + (1 + indicatorsCount)*Widget.height
                                    },
                                    NGUIExtensions.AnchorRelative.TopLeft);
        }

        public override void SetScale(int freeSize)
        {
            base.SetScale(freeSize);
            // Same as SetVerticalOffset(false). A rescale therefore drops any absorption lift
            // until SetVerticalOffset runs again.
            Widget.SetUnifiedAnchor(_hotbarView.Widget.cachedTransform,
                                    new[] {0, Widget.width, DistanceFromHotbar + Widget.height, DistanceFromHotbar + 2*Widget.height},
                                    NGUIExtensions.AnchorRelative.TopLeft);
        }

        public override void SetValue(int val)
        {
            // A repeated value returns early without touching Enabled.
            if (val == CurrentValue)
            {
                return;
            }

            CurrentValue = val;
            _lastValue = val;
            bool isEnabled = val > 0;
            if (!isEnabled || _lastValue != 0)
            {
                // While hidden through Close, the value is stored but Enabled is left alone.
                if (_shown)
                {
                    Enabled = isEnabled;
                }
            }

            if (isEnabled)
            {
                // Icons are redrawn only for positive values. At zero or below, the sprites keep
                // their previous names.
                base.SetValue(val);
            }
        }

        public override void Close()
        {
            // Keeps _shown in step with visibility for SetValue.
            _shown = false;
            base.Close();
        }

        public override void Show()
        {
            _shown = true;
            base.Show();
        }
    }
}
