/*
 * Update dialog that shows its message in a scroll view and animates the color of the positive
 * button. Show turns off closing by outside click, resets the tween with a delay of 5 and listens
 * for the first scroll movement. That movement unsubscribes itself and turns the tween off with
 * zero delay. Reaching the bottom turns it back on with a delay of 1. Close removes the movement
 * handler, and ScrollBarValue reports scroll progress as a percentage.
 */
using System.Collections.Generic;
using DG.Tweening;
using Planet.Ads;
using Planet.Service.Localization;
using Planet.Tools.NGUIExtensions;
using Planet.View.Shared.Windows.ThreeButtonDialogWindow;
using Planet.View.UIRootInheritor;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Module;

namespace Planet.View.MainMenu.UpdateWindow
{
    internal class UpdateWindowView : ThreeButtonsDialogWindowView, IUpdateWindowView
    {
        [Specify("ScrollView")]
        private UIScrollViewAdv _scrollView;

        [Specify("PositiveButton")]
        private TweenColor _tweenColor;

        [Specify("ScrollView/Label")]
        protected override UILabel MessageLabel { get; set; }


        public UpdateWindowView([Resource("Prefabs/View/MainMenu/UpdateWindow", ScenePath = "UIRoot/ModalWindowsPanel")] TestableGameObject obj,
        IUIRootInheritor inheritor,
        ILocalizationService localizationService) : base(obj, inheritor, localizationService)
        {
            // This handler is subscribed once for the whole life of the view. The movement
            // handler, by contrast, is attached again on each Show.
            _scrollView.BottomReached += ScrollViewOnBottomReached;
        }

        /// <summary>
        /// Copies the original anchor and moves its relative edges into the left third of the
        /// window, from about 0.016 to 0.33.
        /// </summary>
        protected override AnchorAdvanced NegativeAnchor
        {
            get
            {
                return new AnchorAdvanced(NegativeButtonOriginalAnchor)
                {
                    LeftRelative = 0.01557665f,
                    RightRelative = 0.3297058f
                };

            }
        }

        /// <summary>
        /// Same idea for the right third, from about 0.67 to 0.98.
        /// </summary>
        protected override AnchorAdvanced PositiveAnchor => new AnchorAdvanced(PositiveButtonOriginalAnchor)
        {
            LeftRelative = 0.6697961f,
            RightRelative = 0.9839253f
        };

        public int ScrollBarValue
        {
            get
            {
                // Only content taller than the panel can scroll. For example, a bar value of 0.456
                // gives 46; content that fits counts as fully read and gives 100.
                if (_scrollView.panel.height < MessageLabel.height)
                {
                    return MathU.RoundToInt(_scrollView.verticalScrollBar.value * 100);
                }

                return 100;
            }
        }

        public override void Close()
        {
            // Covers a window closed before any scroll. Without this, the next Show would add the
            // handler a second time.
            _scrollView.MovedRelative -= ScrollViewOnMovedRelative;
            base.Close();
        }

        public override void Show()
        {
            CloseByOutsideClick = false;
            _scrollView.MovedRelative += ScrollViewOnMovedRelative;
            _tweenColor.delay = 5;
            // Puts the button back to its start color before the window appears.
            ResetTween();
            base.Show();
            _scrollView.ResetPosition();
            MessageLabel.ResizeCollider();
        }

        private void ScrollViewOnBottomReached()
        {
            _tweenColor.delay = 1;
            _tweenColor.enabled = true;
        }

        private void ScrollViewOnMovedRelative(Vector3 vector3)
        {
            // Detaching here means only the first movement after each Show is handled.
            _scrollView.MovedRelative -= ScrollViewOnMovedRelative;
            ResetTween();
            _tweenColor.enabled = false;
            _tweenColor.delay = 0;
        }

        protected override List<OriginalAnchor> GetOriginalAnchors(OffsetDirection offsetDirection)
        {
            // Ignores offsetDirection and anchors only the blocking collider.
            return new List<OriginalAnchor> { new OriginalAnchor(BlockingCollider, true) };
        }

        private void ResetTween()
        {
            // Sets the start color directly, so the button does not keep the last tweened color
            // while the tween is idle.
            PositiveButton.Background.color = _tweenColor.from;
            _tweenColor.ResetToBeginning();
        }
    }
}
