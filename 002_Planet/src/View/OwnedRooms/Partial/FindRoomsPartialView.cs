/*
 * Room search view whose action button sits inside its text input. Both a button click and a
 * submit in the input start a search. A non-empty query puts the list into its loading state, and
 * an empty one only clears the caption and raises ActionButtonClicked. Before any model arrives,
 * the caption prompts for a name.
 */
using Planet.Enums;
using Planet.Model.View.OwnedRooms;
using Planet.Service.Localization;
using Planet.Tools.NGUIExtensions;
using Planet.View.OwnedRooms.List;
using Zenjector;
using Zenjector.Impl;

namespace Planet.View.OwnedRooms.Partial
{
    internal class FindRoomsPartialView : OwnedRoomsWithActionButtonPartialView, IFindRoomsPartialView
    {
        #region Constructor

        public FindRoomsPartialView(TestableGameObject obj, ILocalizationService localizationService) : base(obj,
            localizationService)
        {
            EventDelegate.Add(_input.onSubmit, InputOnSubmit);
        }

        #endregion

        #region IFindRoomsPartialView implementation

        public string InputValue
        {
            // Reads are trimmed, but writes are stored as given.
            get => _input.value.Trim();
            set => _input.value = value;
        }

        #endregion

        #region OwnedRoomsWithActionButtonPartialView overrides

        /// <summary>
        /// Clears the input before the base shows the list, then runs the action path at once. With
        /// an empty query that path only raises ActionButtonClicked.
        /// </summary>
        public override void Show()
        {
            _input.value = null;
            base.Show();
            OnActionButtonClicked();
        }

        protected override string GetLabelText(IOwnedRoomsItemsListViewModel model)
        {
            if (!model.Initialized)
            {
                // Until the model is initialized the caption prompts for a name instead of
                // reporting an empty result.
                return LangResources.OwnedRooms.FindByName;
            }

            return base.GetLabelText(model);
        }

        protected override void OnActionButtonClicked()
        {
            // Only a non-empty trimmed query starts the list's spinner, before listeners are told.
            if (!string.IsNullOrEmpty(InputValue))
            {
                List.PutAll();
            }

            base.OnActionButtonClicked();
        }

        #endregion

        #region Private methods

        private void InputOnSubmit()
        {
            OnActionButtonClicked();
        }

        #endregion

        #region Fields

        [Specify("Input")] private readonly UIInputAdvanced _input;

        #endregion

        #region OwnedRoomsWithActionButtonPartialView overrides

        /// <summary>
        /// Binds the action button to the one inside the input instead of the base path.
        /// </summary>
        [Specify("Input/ActionButton")] protected override UIButtonAdv ActionButton { get; set; }

        /// <summary>
        /// Empty text makes the base UpdateLocalization leave the button's label as the prefab set
        /// it.
        /// </summary>
        protected override string ActionButtonText => string.Empty;

        #endregion
    }
}
