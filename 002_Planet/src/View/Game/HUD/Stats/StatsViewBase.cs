/*
 * Base for the HUD stat rows. The constructor orders the prefab's sprites by their numeric names
 * and builds the sprite name prefix. SetScale sizes and lays the sprites out in one row within the
 * given width, and subclasses anchor the widget after calling it. SetValue draws full, half and
 * empty icons at two points per icon. Subclasses override the four-argument form to change the
 * fill direction or the unit.
 */
using Planet.Service.Localization;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;

namespace Planet.View.Game.HUD.Stats
{
    public abstract class StatsViewBase : View, IStatsViewBase
    {
        [Specify] private UISprite[] _sprites;

        [Specify] private UIWidget _widget;

        /// <summary>
        /// Pixel gap between the hotbar and the lowest row. Subclasses stack higher rows by adding
        /// widget heights.
        /// </summary>
        protected const int DistanceFromHotbar = 6;

        protected string SpritePrefix { get; set; }

        protected UISprite[] Sprites { get; set; }

        public int CurrentValue { get; protected set; }

        public UISprite FirstSprite
        {
            get { return Sprites[0]; }
        }

        public UIWidget Widget
        {
            get { return _widget; }
        }

        protected StatsViewBase(TestableGameObject obj, string spritePrefix, ILocalizationService localizationService)
            : base(obj, localizationService)
        {
            // For example, "armor" becomes "Survival/armor", and "-full" is appended later.
            SpritePrefix = string.Format("Survival/{0}", spritePrefix);
            Sprites = new UISprite[_sprites.Length];

            foreach (var sprite in _sprites)
            {
                int spriteIndex;

                // A sprite whose name isn't an integer is skipped and leaves a null slot. A name
                // outside 0..Length-1 would throw.
                if (!int.TryParse(sprite.name, out spriteIndex))
                {
                    continue;
                }

                Sprites[spriteIndex] = sprite;
            }

            // Any change to the widget invalidates it again, with the true argument passed.
            _widget.onChange += () => Widget.Invalidate(true);
        }

        public virtual void SetScale(int freeSize)
        {
            // One pixel sits between neighbouring sprites. With freeSize 209 and 10 sprites,
            // (209-9)/10 = 20 px each.
            var size = (int) ((freeSize - (Sprites.Length - 1))/(1f*Sprites.Length));
            float halfSize = size/2f;

            for (int index = 0; index < Sprites.Length; index++)
            {
                UISprite sprite = Sprites[index];
                sprite.height = sprite.width = size;

                // Centers at (index+0.5)×size + index: sprite 0 at 10 and sprite 9 at 199, with y
                // at half the size.
                sprite.transform.localPosition = new Vector2((index + 0.5f)*size + index, halfSize);
            }

            _widget.height = size;
            // Width is the last center plus half a sprite, rounded up: 209 in the example above.
            _widget.width = (Sprites[Sprites.Length - 1].transform.localPosition.x + halfSize).CeilToInt();
        }

        public virtual void SetValue(int val)
        {
            SetValue(val, SpritePrefix + "-full", SpritePrefix + "-half", SpritePrefix + "-empty");
        }

        protected virtual void SetValue(int val, string fullName, string halfName, string emptyName)
        {
            // CurrentValue keeps the unclamped value; drawing is clamped to two points per icon.
            CurrentValue = val;
            val = val.Clamp(0, Sprites.Length*2);

            int i = 0;

            //set full
            for (; i < val >> 1; i++)
            {
                Sprites[i].spriteName = fullName;
            }

            //set half ?
            if (val%2 > 0)
            {
                Sprites[i++].spriteName = halfName;
            }

            //set empty
            for (; i < Sprites.Length; i++)
            {
                Sprites[i].spriteName = emptyName;
            }
        }
    }
}
