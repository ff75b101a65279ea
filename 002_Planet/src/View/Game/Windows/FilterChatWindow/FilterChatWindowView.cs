/*
 * Shows a window for choosing chat filters and records which button closed it. Close and Cancel
 * set Result to Negative and Done sets it to Positive; each then closes through OnEscapePressed.
 * Filter items go under the grid exposed as ItemsTransform. Whenever the scroll panel's clipping
 * moves, the grid's column count is recomputed from the panel width and the scroll view is reset.
 */
using System.Collections.Generic;
using Planet.Ads;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Service.Localization;
using Planet.Tools;
using protocol;
using Planet.Tools.NGUIExtensions;
using Planet.View.UIRootInheritor;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Game.Windows.FilterChatWindow
{
    internal class FilterChatWindowView : OffsettableView, IFilterChatWindowView
    {
        [Specify("BackgroundInner/ScrollView")]
        private UIPanel _panel;
        [Specify("BackgroundInner/ScrollView")]
        private UIScrollViewAdv _scrollView;
        [Specify("BackgroundInner/ScrollView/ItemsGrid")]
        private UIGrid _itemsGrid;
        [Specify("BackgroundInner/TopStrip/Label")]
        private UILabel _label;
        [Specify("BackgroundInner/CancelButton")]
        private UIButtonAdv _cancelButton;
        [Specify("BackgroundInner/TopStrip/CloseButton")]
        private UIButtonAdv _closeButton;
        [Specify]
        private UISprite _background;
        [Specify("BackgroundInner/ActionButton")]
        private UIButtonAdv _doneButton;

        public FilterChatWindowView(
            [Resource("Prefabs/View/Game/Windows/FilterChatWindow", ScenePath = "UIRoot/Game/Windows")] TestableGameObject obj,
            IUIRootInheritor uiRootInheritor,
            ILocalizationService localizationService)
            : base(obj, localizationService)
        {
            _background.SetAnchor(uiRootInheritor.Transform);

            _closeButton.Clicked += CloseButtonOnClicked;
            _cancelButton.Clicked += CancelButtonOnClicked;
            _doneButton.Clicked += DoneButtonOnClicked;

            ItemsTransform = new UnityTransform(_itemsGrid.gameObject);
            _panel.onClipMove += OnClipMove;
        }

        /// <summary>
        /// Parent for the filter item objects; it wraps the items grid.
        /// </summary>
        public ITransform ItemsTransform { get; private set; }

        /// <summary>
        /// Each button assigns Result before OnEscapePressed runs, so it already holds the choice
        /// by the time the window closes.
        /// </summary>
        public WindowButtonType Result { get; private set; }


        private void CancelButtonOnClicked()
        {
            Result = WindowButtonType.Negative;
            OnEscapePressed();
        }

        private void CloseButtonOnClicked()
        {
            Result = WindowButtonType.Negative;
            OnEscapePressed();
        }

        private void DoneButtonOnClicked()
        {
            Result = WindowButtonType.Positive;
            OnEscapePressed();
        }

        protected override List<OriginalAnchor> GetOriginalAnchors(OffsetDirection offsetDirection)
        {
            return new List<OriginalAnchor>
            {
                new OriginalAnchor(_background, true)
            };
        }

        protected override void UpdateLocalization()
        {
            // The title is formatted with the locale prefix inserted into the localized pattern.
            _label.text = string.Format(LangResources.Common.FilterChatWindow, Tools.Tools.LocalePrefix);
        }

        private void OnClipMove(UIPanel panel)
        {
            // The column count is the number of whole cells that fit in the panel; a 530-wide
            // panel with 100-wide cells gives 5 per line.
            _itemsGrid.maxPerLine = UnityEngine.MathU.FloorToInt(_panel.width / _itemsGrid.cellWidth);
            _itemsGrid.Reposition();
            // Repositioning happens before the scroll view is reset, so the reset uses the grid's
            // new extent.
            _scrollView.Reset();
        }
    }
}
