/*
 * Fades a full-screen overlay in or out with an alpha tween and can run a callback once the fade
 * ends.
 */
using System;
using Planet.Service.Localization;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Module;
using Zenjector.Interface;


namespace Planet.View {
    public sealed class ScreenFader : View, IScreenFader {
        public ScreenFader([Resource("Prefabs/View/Game/ScreenFader", ScenePath = "UIRoot/Game")]
                           TestableGameObject obj, 
                           ILocalizationService localizationService)
            : base(obj, localizationService) {
            Enabled = true;
        }

        [Specify("Texture")] private TweenAlpha _tweenAlpha;

        public void Show(bool fadeIn, float duration, Action callback = null) {
            // The duration is set before Play, so each call can use its own length.
            _tweenAlpha.duration = duration;
            if (callback != null) {
                var eventDelegate = new EventDelegate(() => { callback(); });
                // One-shot, so the callback runs after this fade only and is not repeated when a
                // later fade finishes.
                eventDelegate.oneShot = true;
                _tweenAlpha.SetOnFinished(eventDelegate);
            }
            _tweenAlpha.Play(fadeIn);
        }
    }
}
