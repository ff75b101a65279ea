using Planet.Service.Localization;
using Planet.Tools.NGUIExtensions;
using Planet.View.Game.HotbarView;
using UnityEngine;
using Zenjector;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Game.HUD.Stats.HungerStats
{
    /// <summary>
    /// Hunger icon row, anchored to the hotbar's top-right edge. It fills from the right end, with
    /// two points per icon.
    /// </summary>
    public class HungerStatsView : PoisonableStats, IHungerStatsView
    {
        private readonly IHotbarView _hotbarView;

        public HungerStatsView(
            [Resource("Prefabs/View/Game/HUD/Stats/HungerStats", ScenePath = "UIRoot/Game/HUD")] TestableGameObject obj,
            IHotbarView hotbarView,
            ILocalizationService localizationService)
            : base(obj, "eat", localizationService)
        {
            _hotbarView = hotbarView;

            AnimatingName = "HungerStats";
        }

        public override void SetScale(int freeSize)
        {
            base.SetScale(freeSize);
            // Left -width and right 0 against TopRight make the row end at the hotbar's right
            // edge, 6 px above it.
            Widget.SetUnifiedAnchor(_hotbarView.Widget.cachedTransform,
                                    new[] {-Widget.width, 0, DistanceFromHotbar, DistanceFromHotbar + Widget.height},
                                    NGUIExtensions.AnchorRelative.TopRight);
        }

        protected override void SetValue(int val, string fullName, string halfName, string emptyName)
        {
            // CurrentValue keeps the unclamped value; only the drawing is clamped to 0..2×count.
            CurrentValue = val;
            val = val.Clamp(0, Sprites.Length*2);

            int i = Sprites.Length - 1;
            // Mirror of the base fill. With 10 sprites and val 7, the loop runs while i > 6, so
            // sprites 9, 8 and 7 are full, 6 is half and 5..0 are empty.
            for (; i > Sprites.Length - (val >> 1) - 1; i--)
            {
                Sprites[i].spriteName = fullName;
            }

            // An odd value gives one half icon, just left of the full ones.
            if (val%2 > 0)
            {
                Sprites[i--].spriteName = halfName;
            }

            for (; i >= 0; i--)
            {
                Sprites[i].spriteName = emptyName;
            }
        }
    }
}
