/*
 * Room list tab with an action button. A click clears the list caption and raises
 * ActionButtonClicked. Subclasses supply the button text and may bind the button to a different
 * child by overriding ActionButton. On localization the button label is set only when that text is
 * non-empty.
 */
using System;
using Planet.Service.Localization;
using Planet.Tools.NGUIExtensions;
using Zenjector;
using Zenjector.Impl;

namespace Planet.View.OwnedRooms.Partial
{
    internal abstract class OwnedRoomsWithActionButtonPartialView : OwnedRoomsPartialView,
        IOwnedRoomsWithActionButtonPartialView
    {
        #region Constructor

        protected OwnedRoomsWithActionButtonPartialView(TestableGameObject obj, ILocalizationService localizationService)
            : base(obj, localizationService)
        {
            // ActionButton must already be bound here, so an override must be filled before this
            // constructor body runs.
            ActionButton.Clicked += ActionButtonOnClicked;

            // The caption starts empty, not with the base "empty here" text.
            List.Label.text = string.Empty;
        }

        #endregion

        #region Events

        public event Action ActionButtonClicked;

        #endregion

        #region Private methods

        private void ActionButtonOnClicked()
        {
            OnActionButtonClicked();
        }

        #endregion

        #region Virtual methods

        /// <summary>
        /// Subclasses override this to act before the caption is cleared and listeners are told.
        /// </summary>
        protected virtual void OnActionButtonClicked()
        {
            List.Label.text = string.Empty;
            ActionButtonClicked?.Invoke();
        }

        #endregion

        #region View overrides

        protected override void UpdateLocalization()
        {
            // An empty ActionButtonText leaves the button's current label unchanged.
            if (!string.IsNullOrEmpty(ActionButtonText))
            {
                ActionButton.Label.text = ActionButtonText;
            }

            base.UpdateLocalization();
        }

        #endregion

        #region Properties

        [Specify("ActionButton")] protected virtual UIButtonAdv ActionButton { get; set; }

        protected abstract string ActionButtonText { get; }

        #endregion
    }
}
