/*
 * Adds a positive and a negative button to the top notification and forwards their clicks as one
 * Clicked event carrying a WindowButtonType. SetParameters sets the button captions.
 * ShowNotification picks the buttons' font by the same rule the base class uses for the message
 * label, then lets the base show the message.
 */
using System;
using Planet.Enums.View;
using Planet.Service.Localization;
using Planet.Tools.NGUIExtensions;
using Planet.View.Shared.ToolButton;
using Planet.View.UIRootInheritor;
using Zenjector.Impl;
using UnityEngine;
using Zenjector.Module;
using Zenjector;

namespace Planet.View.Shared.TopNotification
{
    internal class TopNotificationDialogView : TopNotificationView, ITopNotificationDialogView
    {
        [Specify("Panel/Label/NegativeButton")]
        private UIButtonAdv _negativeButton;

        [Specify("Panel/Label/PositiveButton")]
        private UIButtonAdv _positiveButton;

        public TopNotificationDialogView(
            [Resource("Prefabs/View/Shared/TopNotificationDialog", ScenePath = "UIRoot/Shared")] TestableGameObject obj,
            IUIRootInheritor uiRootInheritor,
            [Resource("Fonts/TTF/Arial")] Font unityFont,
            [Resource("Fonts/MolotFont")] UIFont nguiFont,
            ILocalizationService localizationService,
            [Resource("Atlases/Achievements/Achievements")] UIAtlas achievementAtlas,
            Zenject.LazyInject<IToolIcon> lazyToolIcon,
            Zenject.LazyInject<Model.Map.Item.IItemStackFactory> itemStackFactory)
            : base(obj, uiRootInheritor, unityFont, nguiFont, localizationService, achievementAtlas, lazyToolIcon, itemStackFactory)
        {
            // Both handlers are attached once here as lambdas, so they stay for the lifetime of
            // the buttons and cannot be detached individually.
            _positiveButton.Clicked += () => OnClicked(WindowButtonType.Positive);
            _negativeButton.Clicked += () => OnClicked(WindowButtonType.Negative);
        }

        public event Action<WindowButtonType> Clicked;

        public void SetParameters(string positiveButtonText, string negativeButtonText)
        {
            _positiveButton.Label.text = positiveButtonText;
            _negativeButton.Label.text = negativeButtonText;

            // The check reads whichever font the last ShowNotification assigned, so the result
            // depends on calling order. The layout tweak applies only to Unity dynamic fonts.
            if (_positiveButton.Label.ambigiousFont is Font)
            {
                // The addition binds before the comparison. The two labels' combined line count is
                // compared with 2; for example, a wrapped two-line positive label plus a one-line
                // negative label gives 3, so the value is 3. Otherwise it is 0. The value is then
                // used as the absolute top-anchor offset of both backgrounds.
                var numOfAdditionalLines = _positiveButton.Label.processedText.Split('\n').Length +
                                           _negativeButton.Label.processedText.Split('\n').Length > 2
                    ? 3
                    : 0;
                _positiveButton.Background.topAnchor.absolute = numOfAdditionalLines;
                _negativeButton.Background.topAnchor.absolute = numOfAdditionalLines;
            }
        }

        public override void ShowNotification(Controller.Shared.TopNotification.TopNotificationController.Notification notification)
        {
            // The NGUI font is used only when the notification asks for it and the current
            // localization supports it; otherwise the Unity font is used.
            if (notification.NGUIFont && LocalizationService.CurrentLocalizationSupportsNguiFont)
            {
                _positiveButton.Label.ambigiousFont = NGUIFont;
                _negativeButton.Label.ambigiousFont = NGUIFont;
            }
            else
            {
                _positiveButton.Label.ambigiousFont = UnityFont;
                _negativeButton.Label.ambigiousFont = UnityFont;
            }

            base.ShowNotification(notification);
        }

        private void OnClicked(WindowButtonType result)
        {
            Clicked?.Invoke(result);
        }
    }
}
