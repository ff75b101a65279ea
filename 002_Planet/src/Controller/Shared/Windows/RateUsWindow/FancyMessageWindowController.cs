/*
 * Shows three fixed informational messages in a message window with ShowAds overridden to false.
 * Each method sets an empty title, a localized message and null for the third parameter on the
 * typed view, and only then calls ShowView, so the text is in place before the window opens.
 */
using Planet.Controller.Shared.AdsTools;
using Planet.Controller.Shared.Windows.MessageWindow;
using static Planet.Enums.LangResources;
using Planet.Service.Tools;
using Planet.View;
using Planet.View.Shared.Windows.MessageWindow;

namespace Planet.Controller.Shared.Windows.RateUsWindow
{
    #region Class

    public class FancyMessageWindowController : MessageWindowController, IFancyMessageWindowController
    {
        #region Constructors

        public FancyMessageWindowController(IViewStack viewStack, IModalViewStack modalViewStack,
            IFancyMessageWindowView view, IToolsService toolsService, IAdsToolsController adsToolsController)
            : base(viewStack, modalViewStack, view, toolsService, adsToolsController)
        {
            _view = view;
        }

        #endregion

        #region Methods

        public void ShowBadReviewSentMessage()
        {
            _view.SetParameters(string.Empty, Messages.BadReviewSentMessage, null);
            ShowView();
        }

        /// <summary>
        /// Chooses the text by days. With days 2 and hours 5, FutureBonusWithDay is formatted with
        /// 2 and 5. With days 0, or any value not above zero, FutureBonusWithoutDay is formatted
        /// with the hours only, here 5.
        /// </summary>
        public void ShowFutureBonusMessage(int days, int hours)
        {
            _view.SetParameters(string.Empty,
                days > 0
                    ? string.Format(Messages.FutureBonusWithDay, days, hours)
                    : string.Format(Messages.FutureBonusWithoutDay, hours), null);
            ShowView();
        }

        public void ShowThanksForGoodReviewMessage()
        {
            _view.SetParameters(string.Empty, Messages.ThanksForGoodReviewMessage, null);
            ShowView();
        }

        #endregion

        #region Fields

        private readonly IFancyMessageWindowView _view;

        #endregion

        #region Properies

        protected override bool ShowAds => false;

        #endregion
    }

    #endregion
}
