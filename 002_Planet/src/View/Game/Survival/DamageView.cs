using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Game.Survival
{
    /// <summary>
    /// Red mark at the edge of the screen on the side a hit came from; it fades out in a second.
    /// </summary>
    internal class DamageView : TestableComponent, IDamageView
    {
        private const float FadeDuration = 1f;

        [Specify("Indicator")]
        private UISprite _indicator;

        [Specify("Indicator")]
        private Transform _indicatorTransform;

        private Tween _fadeTween;

        public DamageView([Resource("Prefabs/View/Game/Survival/Damage", ScenePath = "UIRoot/Game")] TestableGameObject obj)
            : base(obj)
        {
            _indicator.alpha = 0f;
        }

        /// <summary>
        /// The mark turns by the angle between the player's facing and the direction to the
        /// striker; a hit from straight ahead points up. A striker at the player's own place (a
        /// fall, hunger) gives no direction, and the mark only flashes.
        /// </summary>
        public void Show(Vector3 playerPos, float playerYAngle, Vector3 enemyPos)
        {
            var direction = enemyPos - playerPos;
            direction.y = 0f;
            if (direction.sqrMagnitude > 0.0001f)
            {
                var angle = Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg - playerYAngle;
                _indicatorTransform.localRotation = Quaternion.Euler(0f, 0f, -angle);
            }
            else
            {
                _indicatorTransform.localRotation = Quaternion.identity;
            }

            _fadeTween?.Kill();
            _indicator.alpha = 1f;
            _fadeTween = DOTween.To(() => _indicator.alpha, alpha => _indicator.alpha = alpha, 0f, FadeDuration);
        }

        public IList<IReleasable> Release()
        {
            _fadeTween?.Kill();
            Obj.Destroy();
            return null;
        }
    }
}
