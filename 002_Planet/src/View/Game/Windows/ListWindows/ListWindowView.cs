/*
 * Base for modal list windows with a title, an info label, a cancel button, an action button, an
 * extra action button and a scrolling items list. The constructor wires these buttons and the
 * list, and a click on the full-screen blocking collider counts as cancel. Initialize hands the
 * model to the list and then asks the subclass to update its labels. Subclasses supply the list,
 * the click handling and the label text.
 */
using System;
using System.Collections.Generic;
using Planet.Ads;
using Planet.Model.View.Game.Windows.ListWindows;
using Planet.Service.Localization;
using Planet.Tools.NGUIExtensions;
using Planet.View.Game.Windows.ListWindows.ItemsList;
using Planet.View.Game.Shared.ListItem;
using Planet.View.UIRootInheritor;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;

namespace Planet.View.Game.Windows.ListWindows
{
    public abstract class ListWindowView<TItem, TModel> : OffsettableView, IListWindowView<TModel>
        where TModel : IListWindowViewModel
        where TItem : IListItem
    {
        [Specify("Background")]
        private UISprite _background;
        [Specify("BlockingCollider")]
        private UIWidget _blockingCollider;
        [Specify("Background/ActionButton")]
        protected UIButtonAdv ActionButton;
        [Specify("Background/AdditionalActionButton")]
        protected UIButtonAdv AdditionalActionButton;
        [Specify("Background/CancelButton")]
        protected UIButtonAdv CancelButton;
        [Specify("Background/InfoLabel")]
        protected UILabel InfoLabel;
        [Specify("Background/TitleLabel")]
        protected UILabel TitleLabel;

        protected ListWindowView(TestableGameObject obj, IUIRootInheritor uiRoot, ILocalizationService localizationService) 
            : base(obj, localizationService)
        {
            CancelButton.Clicked += CancelButtonOnClicked;
            ActionButton.Clicked += ActionButtonOnClicked;
            AdditionalActionButton.Clicked += AdditionalActionButtonOnClicked;

            // Anchors the collider to the UI root so it covers the whole screen behind the window.
            _blockingCollider.SetUnifiedAnchor(uiRoot.Transform);
            UIEventListener.Get(_blockingCollider.gameObject).onClick += delegate { CancelButtonOnClicked(); };
            // List is read here, inside the base constructor, so a subclass's List must already
            // return its list before the subclass constructor body runs.
            List.Clicked += ListOnClicked;
        }

        public event Action ActionButtonClicked;
        protected abstract IItemsList<TItem, TModel> List { get; }

        /// <summary>
        /// Labels are updated after SetModel because they may read the model the list now holds.
        /// </summary>
        public void Initialize(TModel viewModel, bool resetPosition = true)
        {
            List.SetModel(viewModel, resetPosition);
            UpdateLabelsAfterRefresh();
        }

        public virtual void Refresh()
        {
            List.Refresh();
            UpdateLabelsAfterRefresh();
        }

        public void ResetPosition()
        {
            List.ResetPosition();
        }
        
        /// <summary>
        /// Labels and the action button text are re-anchored so they follow the window after it
        /// moves.
        /// </summary>
        public override void SetOffset(int offset, OffsetDirection offsetDirection)
        {
            base.SetOffset(offset, offsetDirection);
            
            InfoLabel.ResetAndUpdateAnchors();
            TitleLabel.ResetAndUpdateAnchors();
            ActionButton.Label.ResetAndUpdateAnchors();
        }
        
        public override void Close()
        {
            // Rows go back to the pool before the window closes, so none stay built while it is
            // hidden.
            List.PutAll();
            base.Close();
        }

        private void ActionButtonOnClicked()
        {
            OnActionButtonClicked();
        }

        private void CancelButtonOnClicked()
        {
            OnEscapePressed();
        }

        protected override List<OriginalAnchor> GetOriginalAnchors(OffsetDirection offsetDirection)
        {
            // Only the background is offset; the other widgets follow it through their anchors.
            return new List<OriginalAnchor>
            {
                new OriginalAnchor(_background, true)
            };
        }

        protected virtual void OnActionButtonClicked()
        {
            ActionButtonClicked?.Invoke();
        }
        
        protected abstract void AdditionalActionButtonOnClicked();
        protected abstract void ListOnClicked(TItem item);
        protected abstract void UpdateLabelsAfterRefresh();
    }
}
