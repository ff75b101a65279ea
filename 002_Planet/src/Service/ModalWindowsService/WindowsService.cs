/*
 * Hands out the modal window controllers through one service. Each controller is created by the
 * view controller factory on first access and then cached. IsAnyModalWindowShown asks the modal
 * view stack. HideOpenedWindows calls Close(true) on those cached controllers it checks that
 * report IsShown.
 */
using Planet.Controller;
using Planet.Controller.Friendship;
using Planet.Controller.GenderAgeSelection;
using Planet.Controller.MainMenu.UpdateWindow;
using Planet.Controller.MultipleInputWindow;
using Planet.Controller.Shared.Windows;
using Planet.Controller.Shared.Windows.DialogCheckboxWindow;
using Planet.Controller.Shared.Windows.DialogWindow;
using Planet.Controller.Shared.Windows.InputWindow;
using Planet.Controller.Shared.Windows.MessageWindow;
using Planet.Controller.Shared.Windows.RateUsWindow;
using Planet.Controller.Shared.Windows.SliderWindow;
using Planet.Controller.Shared.Windows.ThreeButtonsCheckboxDialogWindow;
using Planet.Controller.Shared.Windows.ThreeButtonsDialogWindow;
using Planet.View;

namespace Planet.Service.ModalWindowsService
{
    internal class WindowsService : IWindowsService
    {
        /// <summary>
        /// Used only by IsAnyModalWindowShown.
        /// </summary>
        private readonly IModalViewStack _modalViewStack;
        private readonly IViewControllerFactory _viewControllerFactory;
        /// <summary>
        /// Cache fields behind the lazy properties; a null field means that controller has not been
        /// created yet.
        /// </summary>
        private IBadReviewInputWindowController _badReviewInputWindowController;
        private IDialogCheckboxWindowController _dialogCheckboxWindowController;
        private IDialogWindowController _dialogWindowController;
        private IFancyMessageWindowController _fancyMessageWindowController;
        private ITwoCheckboxDialogWindowController _twoCheckboxDialogWindowController;
        private IGenderAgeSelectionWindowController _genderAgeSelectionWindowController;
        private IGoodReviewDialogWindowController _goodReviewDialogWindowController;
        private IInputWindowController _inputWindowController;
        private IMessageWindowController _messageWindowController;
        private IMultipleInputWindowController _multipleInputWindowController;
        private IRateUsWindowController _rateUsWindowController;
        private ISliderWindowController _sliderWindowController;
        private IThreeButtonsCheckboxDialogWindowController _threeButtonsCheckboxDialogWindowController;
        private IThreeButtonsDialogWindowController _threeButtonsDialogWindowController;
        private IUpdateWindowController _updateWindowController;

        /// <summary>
        /// Only stores the dependencies; no controller exists until its property is first read.
        /// </summary>
        public WindowsService(
            IViewControllerFactory viewControllerFactory,
            IModalViewStack modalViewStack)
        {
            _viewControllerFactory = viewControllerFactory;
            _modalViewStack = modalViewStack;
        }
        /// <summary>
        /// Each property returns the cached controller, or asks the factory and stores the result.
        /// If the factory returns null, the field stays null and the next access calls the factory
        /// again.
        /// </summary>
        public IBadReviewInputWindowController BadReviewInputWindowController =>
            _badReviewInputWindowController ?? (_badReviewInputWindowController = _viewControllerFactory.CreateBadReviewInputWindowController());
        public IDialogCheckboxWindowController DialogCheckboxWindowController =>
            _dialogCheckboxWindowController ?? (_dialogCheckboxWindowController = _viewControllerFactory.CreateDialogCheckboxWindowController());
        public IDialogWindowController DialogWindowController =>
            _dialogWindowController ?? (_dialogWindowController = _viewControllerFactory.CreateDialogWindowController());
        public IFancyMessageWindowController FancyMessageWindowController =>
            _fancyMessageWindowController ?? (_fancyMessageWindowController = _viewControllerFactory.CreateFancyMessageWindowController());
        /// <summary>
        /// Built by the factory's CreateFriendshipPermissionsWindowController, so this property
        /// returns whatever that method produces under the two-checkbox interface.
        /// </summary>
        public ITwoCheckboxDialogWindowController TwoCheckboxDialogWindowController =>
            _twoCheckboxDialogWindowController ?? (_twoCheckboxDialogWindowController = _viewControllerFactory.CreateFriendshipPermissionsWindowController());
        public IGenderAgeSelectionWindowController GenderAgeSelectionWindowController =>
            _genderAgeSelectionWindowController ?? (_genderAgeSelectionWindowController = _viewControllerFactory.CreateGenderAgeSelectionWindowController());
        public IGoodReviewDialogWindowController GoodReviewDialogWindowController =>
            _goodReviewDialogWindowController ?? (_goodReviewDialogWindowController = _viewControllerFactory.CreateGoodReviewDialogWindowController());
        public IInputWindowController InputWindowController =>
            _inputWindowController ?? (_inputWindowController = _viewControllerFactory.CreateInputWindowController());
        /// <summary>
        /// Reads the modal view stack and does not look at any of the cached controllers.
        /// </summary>
        public bool IsAnyModalWindowShown => _modalViewStack.AnyIsShown();

        public IMessageWindowController MessageWindowController =>
            _messageWindowController ?? (_messageWindowController = _viewControllerFactory.CreateMessageWindowController());
        public IMultipleInputWindowController MultipleInputWindowController =>
            _multipleInputWindowController ?? (_multipleInputWindowController = _viewControllerFactory.CreateMultipleInputWindowController());
        public IRateUsWindowController RateUsWindowController =>
            _rateUsWindowController ?? (_rateUsWindowController = _viewControllerFactory.CreateRateUsWindowController());
        public ISliderWindowController SliderWindowController =>
            _sliderWindowController ?? (_sliderWindowController = _viewControllerFactory.CreateSliderWindowController());
        public IThreeButtonsCheckboxDialogWindowController ThreeButtonsCheckboxDialogWindowController =>
           _threeButtonsCheckboxDialogWindowController ?? (_threeButtonsCheckboxDialogWindowController = _viewControllerFactory.CreateThreeButtonsCheckboxDialogWindowController());
        public IThreeButtonsDialogWindowController ThreeButtonsDialogWindowController =>
            _threeButtonsDialogWindowController ?? (_threeButtonsDialogWindowController = _viewControllerFactory.CreateThreeButtonsDialogWindowController());
        public IUpdateWindowController UpdateWindowController =>
            _updateWindowController ?? (_updateWindowController = _viewControllerFactory.CreateUpdateWindowController());

        /// <summary>
        /// Reads the fields rather than the properties, so a controller never accessed is skipped
        /// instead of being created just to be closed.
        /// </summary>
        public void HideOpenedWindows()
        {
            // Each controller is checked and closed on its own in this fixed order, so one that is
            // already hidden or was never created does not stop the rest.
            if (_goodReviewDialogWindowController != null && _goodReviewDialogWindowController.IsShown)
                _goodReviewDialogWindowController.Close(true);
            if (_fancyMessageWindowController != null && _fancyMessageWindowController.IsShown)
                _fancyMessageWindowController.Close(true);
            if (_rateUsWindowController != null && _rateUsWindowController.IsShown)
                _rateUsWindowController.Close(true);
            if (_dialogCheckboxWindowController != null && _dialogCheckboxWindowController.IsShown)
                _dialogCheckboxWindowController.Close(true);
            if (_dialogWindowController != null && _dialogWindowController.IsShown)
                _dialogWindowController.Close(true);
            if (_inputWindowController != null && _inputWindowController.IsShown)
                _inputWindowController.Close(true);
            if (_messageWindowController != null && _messageWindowController.IsShown)
                _messageWindowController.Close(true);
            if (_badReviewInputWindowController != null && _badReviewInputWindowController.IsShown)
                _badReviewInputWindowController.Close(true);
            if (_multipleInputWindowController != null && _multipleInputWindowController.IsShown)
                _multipleInputWindowController.Close(true);
            if (_sliderWindowController != null && _sliderWindowController.IsShown)
                _sliderWindowController.Close(true);
            if (_threeButtonsDialogWindowController != null && _threeButtonsDialogWindowController.IsShown)
                _threeButtonsDialogWindowController.Close(true);
        }
    }
}
