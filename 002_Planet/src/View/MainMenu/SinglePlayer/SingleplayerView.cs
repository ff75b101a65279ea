/*
 * Shows the saved worlds in a horizontal scroll view, with a back button and a create button.
 * Initialize lays the given items out left to right. It then springs the panel so the item just
 * before a removed one comes into view, and keeps the view inside its scroll bounds. Back goes
 * through the base escape handling, and create raises CreateButtonClicked.
 */
namespace Planet.View.MainMenu.SinglePlayer
{
    using System;
    using System.Collections.Generic;
    using DG.Tweening;
    using Planet.Enums;
    using Service.Localization;
    using Shared;
    using Singleplayer.SavedGameListItem;
    using Tools;
    using Tools.Extensions;
    using Tools.NGUIExtensions;
    using UnityEngine;
    using Zenjector;
    using Zenjector.Impl;
    using Zenjector.Interface;
    using Zenjector.Module;

    public class SingleplayerView : InteractableView, ISingleplayerView
    {
        public SingleplayerView([Resource("Prefabs/View/MainMenu/SinglePlayer/SinglePlayer", ScenePath = "UIRoot/MainMenu", Name = "Singleplayer")] TestableGameObject obj, ILocalizationService localizationService)
            : base(obj, localizationService)
        {
            _backButton.Clicked += BackButtonOnClicked;
            _createButton.Clicked += CreateButtonOnClicked;
        }

        public event Action CreateButtonClicked;

        public UIScrollViewAdv ScrollView
        {
            get { return _scrollView; }
        }

        public virtual void Initialize(IList<ISavedGameListItem> list, int removeIndex = -1)
        {
            // Leftover drag momentum is cleared before the layout changes.
            _scrollView.currentMomentum = Vector3.zero;
            ISavedGameListItem prev = null;
            int i;
            ISavedGameListItem current;
            for (i = 0; i < list.Count; i++)
            {
                current = list[i];
                if (prev != null)
                {
                    // Each item after the first is placed to the right of the one before it,
                    // passing its own width plus 80.
                    current.SetAfter(SetAfterDirection.Right, prev, current.Width + 80);
                }

                prev = current;
            }

            // With a single item, the scroll position is just reset and no spring starts.
            if (list.Count == 1)
            {
                _scrollView.ResetPosition();
                return;
            }

            _scrollView.StopScroll();

            if (list.Count == 0)
            {
                return;
            }

            UIPanel uiPanel = _scrollView.GetComponent<UIPanel>();
            // The target is the item before removeIndex, clamped to the list: the default -1 gives
            // item 0, removeIndex 3 gives item 2, and removeIndex 10 in a list of 4 gives item 3.
            // Negating that item's point in panel space gives the panel position that brings the
            // item to the panel origin.
            Vector3 position = -uiPanel.cachedTransform.InverseTransformPoint(list[MathU.Clamp(removeIndex - 1, 0, list.Count - 1)].Obj.Transform.Position);
            // An axis the view cannot scroll keeps its current position.
            if (!_scrollView.canMoveHorizontally)
            {
                position.x = uiPanel.cachedTransform.localPosition.x;
            }

            if (!_scrollView.canMoveVertically)
            {
                position.y = uiPanel.cachedTransform.localPosition.y;
            }

            // A strength of 1000 makes a fast spring. Once it settles, the view is pulled back
            // within its bounds, so a target past the content edge ends up at the edge.
            SpringPanel spring = SpringPanel.Begin(uiPanel.cachedGameObject, position, 1000f);
            spring.onFinished += () => { _scrollView.RestrictWithinBounds(true); };
        }

        private void BackButtonOnClicked()
        {
            OnEscapePressed();
        }

        private void CreateButtonOnClicked()
        {
            OnCreateButtonClicked();
        }

        protected override void UpdateLocalization()
        {
            _label.text = LangResources.SinglePlayer.SelectWorld;
            _createButton.Label.text = LangResources.SinglePlayer.Create;
        }

        private void OnCreateButtonClicked()
        {
            CreateButtonClicked?.Invoke();
        }

        [Specify("BackButton")]
        private UIButtonAdv _backButton;

        [Specify("CreateButton")]
        private UIButtonAdv _createButton;

        [Specify("Label")]
        private UILabel _label;

        [Specify("ScrollBar")]
        private UIScrollViewAdv _scrollView;
    }
}
