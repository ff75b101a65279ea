/*
 * A tool button with a single icon sprite that can be shown, hidden or swapped by sprite name.
 * After a swap the icon is resized to fit a target box while keeping its aspect ratio.
 */
using Planet.Controller;
using Planet.Controller.Audio;
using Planet.Model.Atlas;
using Planet.Model.Map.Block;
using Planet.Tools.NGUIExtensions;
using Zenjector.Impl;
using UnityEngine;
using Zenjector.Module;
using Zenjector;

namespace Planet.View.Shared.ToolButton
{
    internal class IconToolButton : ToolButton, IIconToolButton
    {
        [Specify("Icon")]
        private UISprite _iconUISprite;

        public IconToolButton([Resource("Prefabs/View/Shared/IconToolButton")] TestableGameObject obj,
            IBlockSet blockSet,
            IDelayedStartLauncher delayedStartLauncher,
            IAudioController audioController,
            IThreadController threadController,
            IAtlasResources atlasResources)
            : base(obj, blockSet, delayedStartLauncher, audioController, threadController, atlasResources)
        {
        }

        public void HideIcon()
        {
            _iconUISprite.enabled = false;
        }

        public void SetIconSprite(string sprite)
        {
            _iconUISprite.spriteName = sprite;

            // The target box is read before MakePixelPerfect; its x and y are used as the maximum
            // width and height.
            var dividers = _iconUISprite.GetVector2Scale(false);
            _iconUISprite.MakePixelPerfect();
            // The ratio comes from the pixel-perfect size, and the longer side is fitted to the
            // box. For example, a 40x20 sprite gives a ratio of 0.5, so width becomes dividers.x
            // and height becomes half of it. A 20x40 sprite gives 2, so height becomes dividers.y
            // and width becomes half of that. The int casts truncate.
            var ratio = (float)_iconUISprite.height / _iconUISprite.width;
            if (_iconUISprite.height > _iconUISprite.width)
            {
                _iconUISprite.height = (int)dividers.y;
                _iconUISprite.width = (int)(dividers.y / ratio);
            }
            else
            {
                _iconUISprite.width = (int)dividers.x;
                _iconUISprite.height = (int)(dividers.x * ratio);
            }
        }

        public void ShowIcon()
        {
            _iconUISprite.enabled = true;
        }
    }
}
