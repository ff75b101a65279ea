/*
 * Shows the good-review dialog with ShowAds overridden to false. ShowDialog fills the typed view
 * with an empty title, the localized good-review text and the RateNow button label, then opens the
 * dialog through the inherited ShowView.
 */
using Planet.Controller.Shared.AdsTools;
using Planet.Controller.Shared.Windows.DialogWindow;
using static Planet.Enums.LangResources;
using Planet.View;
using Planet.View.Shared.Windows.DialogWindow;
using LangWindows = Planet.Enums.LangResources.Windows;

namespace Planet.Controller.Shared.Windows.RateUsWindow
{
    #region Class

    public class GoodReviewDialogWindowController : DialogWindowController, IGoodReviewDialogWindowController
    {
        #region Constructors

        public GoodReviewDialogWindowController(IViewStack viewStack, IGoodReviewDialogWindowView view,
            IModalViewStack modalViewStack, IAdsToolsController adsToolsController)
            : base(viewStack, view, modalViewStack, adsToolsController)
        {
            _view = view;
        }

        #endregion

        #region Methods

        public void ShowDialog()
        {
            // The message is a format string. Its placeholder is filled with a fixed store-name
            // literal rather than a localized value.
            _view.SetParameters(string.Empty, string.Format(Messages.GoodReviewMessage, "Google Play"), LangWindows.RateNow);
            ShowView();
        }

        #endregion

        #region Fields

        private readonly IGoodReviewDialogWindowView _view;

        #endregion

        #region Properties

        protected override bool ShowAds => false;

        #endregion
    }

    #endregion
}
