/*
 * A pooled HUD icon whose background fill shrinks from full to empty over a tick range. Initialize
 * records the start and end ticks and picks the icon sprite "{type}Icon". Each Update call sets
 * the fill from the current tick.
 */
using Zenjector;
using Zenjector.Interface;
using Zenjector.Impl;
using Planet.Enums.View;
using Zenjector.Module;
using Planet.View.Game.Shared;

namespace Planet.View.Shared.MiscStatsItem
{
    class MiscStatsItem : RuntimeInstantiatedItem, IMiscStatsItem
    {
        [Specify]
        private UISprite _background;

        [Specify("Icon")]
        private UISprite _icon;

        private long _initializationTick;
        /// <summary>
        /// The end tick is stored as a double so that the fill formula divides in floating point
        /// and not in integer.
        /// </summary>
        private double _tillTick;

        public MiscStatsItem([Resource("Prefabs/View/Game/HUD/MiscStatsItem")] TestableGameObject obj) : base(obj)
        {
        }

        public void Initialize(ITransform parent, MiscStatsType type, long initializationTick, long tillTick)
        { 
            _initializationTick = initializationTick;
            _tillTick = tillTick;

            _icon.spriteName = $"{type}Icon";

            Initialize(parent, type.ToString());
            _background.fillAmount = 1f;
        }

        public void Update(long currentTick)
        {
            // Fill = 1 - elapsed / span. With init 100, till 200 and current 150, this gives 1 -
            // 50/100 = 0.5. A tick past till gives a negative value, and equal init and till give
            // a division by zero in double arithmetic.
            _background.fillAmount = (float)(1.0 - (currentTick - _initializationTick) / (_tillTick - _initializationTick));
        }

        public void OnGetFromPool()
        {
            Enabled = true;
        }

        public void OnPutToPool()
        {
            Enabled = false;
        }
    }
}
