/*
 * A pooled status effect icon with a blink animation. Width reports the icon's width. Returning to
 * the pool also stops the animation, and StartBlinking plays it only while it is idle, so repeated
 * calls do not restart it.
 */
using Planet.Tools.Extensions;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Module;

namespace Planet.View.Shared.StatusEffectItem
{
    class StatusEffectItem : StatusEffectItemBase, IStatusEffectItem
    {
        [Specify]
        private Animation _animation;

        public StatusEffectItem([Resource("Prefabs/View/Game/HUD/StatusEffectItem")] TestableGameObject obj) : base(obj) {}

        public int Width
        {
            get {
                return Icon.width;
            }
        }

        public override void OnPutToPool()
        {
            // The base call resets the tint and disables the item before the animation is stopped.
            base.OnPutToPool();
            _animation.Stop();
        }

        public void StartBlinking()
        {
            if (!_animation.isPlaying)
            {
                _animation.Play();
            }
        }
    }
}
