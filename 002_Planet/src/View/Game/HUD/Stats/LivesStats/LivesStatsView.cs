using Planet.Service.Localization;
using Planet.Tools.NGUIExtensions;
using Planet.View.Game.HotbarView;
using Zenjector;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Game.HUD.Stats.LivesStats
{
    /// <summary>
    /// Lives icon row in the lowest left slot above the hotbar. It uses the base left-to-right fill
    /// of two points per icon.
    /// </summary>
    internal class LivesStatsView : PoisonableStats, ILivesStatsView
    {
        private readonly IHotbarView _hotbarView;

        public LivesStatsView(
            [Resource("Prefabs/View/Game/HUD/Stats/LivesStats", ScenePath = "UIRoot/Game/HUD")] TestableGameObject obj,
            IHotbarView hotbarView,
            ILocalizationService localizationService)
            : base(obj, "life", localizationService)
        {
            _hotbarView = hotbarView;

            AnimatingName = "LivesStats";
        }

        public override void SetScale(int freeSize)
        {
            base.SetScale(freeSize);
            // Bottom 6 px above the hotbar. The absorption and armor rows stack above it by
            // multiples of the widget height.
            Widget.SetUnifiedAnchor(_hotbarView.Widget.cachedTransform,
                                    new[] {0, Widget.width, DistanceFromHotbar, DistanceFromHotbar + Widget.height},
                                    NGUIExtensions.AnchorRelative.TopLeft);
        }
    }
}
