/*
 * Drives a UI overlay used for ads: a background strip anchored to the UI root and a close button.
 * SetBackgroundSize re-anchors the strip to the top or bottom edge with the given height. It then
 * reports the strip's rectangle through DeadAreaChanged whenever the widget changes, or an empty
 * rectangle when the strip is disabled. Button clicks are forwarded as Clicked. ShowCloseButton
 * places the button from a screen point.
 */
using System;
using JetBrains.Annotations;
using Planet.Ads;
using Planet.Service.Localization;
using Planet.Tools;
using Planet.Tools.Map;
using Planet.Tools.NGUIExtensions;
using Planet.View.UIRootInheritor;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Module;

namespace Planet.View.Shared.AdsTools
{
    internal class AdsToolsView : View, IAdsToolsView
    {
        [Specify("Background")] private UISprite _background;
        [Specify("Button")] private UIButtonAdv _button;

        private readonly IUIRootInheritor _uiRootInheritor;

        public AdsToolsView([Resource("Prefabs/View/Shared/AdsTools", ScenePath = "UIRoot/Shared")] TestableGameObject obj, IUIRootInheritor uiRootInheritor
, ILocalizationService localizationService) : base(obj, localizationService)
        {
            _uiRootInheritor = uiRootInheritor;
            _button.Clicked += ButtonOnClicked;
            _background.SetAnchor(uiRootInheritor.Transform);
        }

        #region Events

        [CanBeNull]
        public event Action Clicked;
        [CanBeNull]
        public event Action<Rect> DeadAreaChanged;

        #endregion

        public void HideBackground()
        {
            _background.alpha = 0;
        }

        public void HideCloseButton()
        {
            _button.Enabled = false;
        }

        /// <summary>
        /// Example for Top with offset 100: both relative anchors are 1 (the top edge), the bottom
        /// absolute is -101 and the top absolute is 1. The strip spans 101 pixels below the top
        /// edge plus one above it. Bottom mirrors this from edge 0, reaching 101 up and 1 below. An
        /// offset of zero or less disables the strip.
        /// </summary>
        public void SetBackgroundSize(int offset, OffsetDirection offsetDirection)
        {
            if (offset > 0)
            {
                var anchorsAbsolutePosition = _background.GetAnchorsAbsolute();
            
                switch (offsetDirection)
                {
                    case OffsetDirection.Top:
                        anchorsAbsolutePosition.TopRelative = anchorsAbsolutePosition.BottomRelative = 1;
                        anchorsAbsolutePosition.BottomAbsolute = -Mathf.CeilToInt(offset) - 1;
                        anchorsAbsolutePosition.TopAbsolute = 1;
                        break;
                    case OffsetDirection.Bottom:
                        anchorsAbsolutePosition.TopRelative = anchorsAbsolutePosition.BottomRelative = 0;
                        anchorsAbsolutePosition.BottomAbsolute = -1;
                        anchorsAbsolutePosition.TopAbsolute = Mathf.CeilToInt(offset) + 1;
                        break;
                    default:
                        // Unknown directions log an error and return, leaving anchors, enabled
                        // state and handlers as they were.
                        SLogger.LogError(SLogger.LogComponents.GUI, string.Format("Unsupported OffsetDirection.{0}!", offsetDirection));
                        return;
                }

                _background.SetUnifiedAnchor(anchorsAbsolutePosition);

                _background.enabled = true;

                // Clearing onChange before adding OnChange stops repeated calls from stacking
                // handlers. It also drops any other subscriber on that widget.
                _background.onChange = null;
                _background.onChange += OnChange;
            }

            else
            {
                _background.enabled = false;

                // The empty Rect tells listeners there is no dead area.
                OnDeadAreaChanged(new Rect());
            }
        }

        public void ShowBackground()
        {
            _background.alpha = 1;
        }

        public void ShowCloseButton(Vector2i screenPosition)
        {
            _button.Enabled = true;

            // Converts the screen point to a world point on the UI camera. The button is then
            // moved, in local space, half its background width right and half its height down from
            // there.
            var screenPos = _uiRootInheritor.Camera.ScreenToWorldPoint((Vector2) screenPosition);
            _button.transform.position = screenPos;
            _button.transform.localPosition += new Vector3(_button.Background.width * 0.5f, -_button.Background.height * 0.5f);
        }
        
        #region Event Handlers

        private void ButtonOnClicked()
        {
            OnClicked();
        }

        #endregion

        #region Virtual Methods

        protected virtual void OnClicked()
        {
            Clicked?.Invoke();
        }

        #endregion

        #region Private Methods

        private void OnChange()
        {
            var backgroundRect = _background.GetWidgetRect();
            OnDeadAreaChanged(backgroundRect);
        }

        private void OnDeadAreaChanged(Rect deadArea)
        {
            DeadAreaChanged?.Invoke(deadArea);
        }
    
        #endregion
    }
}
