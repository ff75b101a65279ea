/*
 * Shows the bad-review feedback window. ShowInput fills the inherited multiple-input view with
 * fixed localized texts, makes the first input take an email, applies an optional model and then
 * opens the window. The constructor keeps the view in its own typed field, because ShowInput
 * configures the inputs through that field. All other window handling comes from
 * MultipleInputWindowController.
 */
using Planet.Controller.MultipleInputWindow;
using Planet.Controller.Shared.AdsTools;
using Planet.Model.View.Windows;
using Planet.Service.Tools;
using Planet.View;
using Planet.View.Shared.Windows.InputWindow;
using Planet.View.Shared.Windows.MultipleInputWindow;
using LangWindows = Planet.Enums.LangResources.Windows;

namespace Planet.Controller.Shared.Windows.RateUsWindow
{
    using static Planet.Enums.LangResources;
    #region Class

    public class BadReviewInputWindowController : MultipleInputWindowController, IBadReviewInputWindowController
    {
        #region Constructors

        public BadReviewInputWindowController(IBadReviewInputWindowView view, IViewStack viewStack,
            IModalViewStack modalViewStack, IAdsToolsController adsToolsController,
            IMultipleInputWindowViewModel multipleInputWindowViewModel, IToolsService toolsService)
            : base(view, viewStack, modalViewStack, adsToolsController, multipleInputWindowViewModel, toolsService)
        {
            _view = view;
        }

        #endregion

        #region MonoBehaviour

        #endregion

        #region Methods

        /// <summary>
        /// Every view setting is applied before ShowView, so the window opens already configured.
        /// The model defaults to null and is passed to SetModel unchanged.
        /// </summary>
        public void ShowInput(IMultipleInputWindowViewModel model = null)
        {
            _view.SetParameters(Messages.BadReviewMessage, MainMenu.EnterEmailLabel, MainMenu.EnterEmailMessage, LangWindows.Send);
            // Only the first input gets the email keyboard, and neither input has validation, so
            // any text is accepted here.
            _view.FirstInput.keyboardType = UIInput.KeyboardType.EmailAddress;
            _view.FirstInput.validation = UIInput.Validation.None;
            _view.SecondInput.validation = UIInput.Validation.None;
            // This chained assignment gives both inputs the Standard input type.
            _view.SecondInput.inputType = _view.FirstInput.inputType = UIInput.InputType.Standard;
            _view.SetModel(model);

            ShowView();
        }

        #endregion

        #region Fields

        private readonly IBadReviewInputWindowView _view;

        #endregion

        #region Properties

        /// <summary>
        /// Overrides the inherited ShowAds flag with false for this window.
        /// </summary>
        protected override bool ShowAds => false;

        #endregion
    }

    #endregion
}
