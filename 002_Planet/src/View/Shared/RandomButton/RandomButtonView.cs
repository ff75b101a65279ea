/*
 * A HUD button showing a label, an icon sprite and an optional frame, raising Clicked when
 * pressed. SetParameters can start a label color tween. The finish handler replays that tween
 * until animationSeconds have passed since it started, so the label pulses for about that long.
 */
using Planet.Tools.NGUIExtensions;
using Planet.Service.Localization;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Module;

namespace Planet.View.Shared.RandomButton
{
    internal class RandomButtonView : View, IRandomButtonView
    {
        [Specify]
        private UIButtonAdv _button = null;

        [Specify]
        private UISprite _sprite = null;

        [Specify("Label")]
        private TweenColor _tweenColor = null;

        [Specify("Frame")]
        private UISprite _frame = null;
        
        /// <summary>
        /// Zero means no pulsing. It is cleared again once the pulse time has elapsed.
        /// </summary>
        private int _animationSeconds;
        private float _startTime;

        public event System.Action Clicked;

        public RandomButtonView([Resource("Prefabs/View/Shared/RandomButton", ScenePath = "UIRoot/Game/HUD")]
                                TestableGameObject obj, ILocalizationService localizationService) : base(obj, localizationService)
        {
            _tweenColor.AddOnFinished(TweenColorOnFinished);

            _button.Clicked += ButtonOnClicked;
        }

        public void SetAnchor(AnchorAdvanced anchorAdvanced)
        {
            _button.Background.SetAnchorAdvanced(anchorAdvanced);
        }

        public void SetParameters(string text, string spriteName, bool showFrame, Color color, int animationSeconds = 0)
        {
            _button.Label.text = text;
            _sprite.spriteName = spriteName;
            _frame.enabled = showFrame;
            _animationSeconds = animationSeconds;
            _sprite.color = color;
            
            if (_animationSeconds > 0)
            {
                _tweenColor.PlayForward();
                // This is the reference point for the elapsed-time check in TweenColorOnFinished.
                // A later SetParameters call with a positive duration moves it forward.
                _startTime = Time.time;
            }
        }

        private void ButtonOnClicked()
        {
            OnClicked();
        }

        private void OnClicked()
        {
            Clicked?.Invoke();
        }
        
        private void TweenColorOnFinished()
        {
            // For example, with animationSeconds 3 and a 1-second tween, finishes at about 1 s and
            // 2 s replay the tween, and the finish at about 3 s stops it. The last play may end
            // slightly past the limit.
            if (Time.time - _startTime < _animationSeconds)
            {
                _tweenColor.ResetToBeginning();
                _tweenColor.PlayForward();
                return;
            }

            // Clearing the duration ends the loop until SetParameters starts another pulse.
            _animationSeconds = 0;
        }
    }
}
