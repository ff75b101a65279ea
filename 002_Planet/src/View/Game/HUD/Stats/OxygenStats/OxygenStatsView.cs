using Planet.Service.Localization;
using Planet.Service.Tools;
using Planet.Tools.NGUIExtensions;
using Planet.View.Game.HotbarView;
using UnityEngine;
using Zenjector;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Game.HUD.Stats.OxygenStats
{
    /// <summary>
    /// Oxygen icon row on the right, above the hunger row, with one point per icon filling from the
    /// right end. The icon just past the full ones is drawn as half, and a handler on the time
    /// controller's tick hides it after five ticks if it is still that icon. Release removes the
    /// handler.
    /// </summary>
    public class OxygenStatsView : StatsViewBase, IOxygenStatsView
    {
        private readonly IHotbarView _hotbarView;
        private readonly IToolsService _toolsService;

        private int _lastIndex;
        private int _timerCounter;

        public OxygenStatsView(
            [Resource("Prefabs/View/Game/HUD/Stats/OxygenStats", ScenePath = "UIRoot/Game/HUD")] TestableGameObject obj,
            IHotbarView hotbarView,
            IToolsService toolsService,
            ILocalizationService localizationService)
            : base(obj, "oxygen", localizationService)
        {
            _hotbarView = hotbarView;
            _toolsService = toolsService;
        }

        public override System.Collections.Generic.IList<IReleasable> Release()
        {
            _toolsService.TimeController.Tick -= TimeControllerOnTick;
            return base.Release();
        }

        public override void SetScale(int freeSize)
        {
            base.SetScale(freeSize);
            // Second row on the right: the bottom is at 6 + height, directly above hunger.
            Widget.SetUnifiedAnchor(_hotbarView.Widget.cachedTransform,
                                    new[] {-Widget.width, 0, DistanceFromHotbar + Widget.height, DistanceFromHotbar + 2*Widget.height},
                                    NGUIExtensions.AnchorRelative.TopRight);
        }

        private void TimeControllerOnTick()
        {
            // Counts only while subscribed. A new value before the fifth tick doesn't reset the
            // count.
            ++_timerCounter;

            if (_timerCounter < 5)
            {
                return;
            }

            _toolsService.TimeController.Tick -= TimeControllerOnTick;
            // The icon is hidden only if it is still the boundary icon. With 10 sprites and value
            // 7 that is index 2.
            if (_lastIndex == Sprites.Length - CurrentValue - 1)
            {
                Sprites[_lastIndex].enabled = false;
            }

            // Reset so that the next subscription counts from zero.
            _timerCounter = 0;
        }

        protected override void SetValue(int val, string fullName, string halfName, string emptyName)
        {
            // Clamped to 0..count, because each icon is one point rather than two halves.
            CurrentValue = val.Clamp(0, Sprites.Length);

            int i = Sprites.Length - 1;
            //set full
            for (; i > Sprites.Length - CurrentValue - 1; i--)
            {
                Sprites[i].spriteName = fullName;
                Sprites[i].enabled = true;
            }

            //set half ?
            if (i >= 0)
            {
                _lastIndex = i;

                // The handler subscribes when a partial icon appears, at most once at a time. It
                // unsubscribes on the fifth tick.
                _toolsService.TimeController.Tick -= TimeControllerOnTick;
                _toolsService.TimeController.Tick += TimeControllerOnTick;
                Sprites[_lastIndex].spriteName = halfName;
                i--;
            }

            //set empty
            for (; i >= 0; i--)
            {
                // Empty icons are hidden rather than given emptyName.
                Sprites[i].enabled = false;
            }
        }
    }
}
