/*
 * Groups four window contracts: a review input window built on the multiple-input window, a
 * message window with review and bonus messages, and two dialogs, one for good reviews and one for
 * rating.
 */
using Planet.Controller.MultipleInputWindow;
using Planet.Controller.Shared.Windows.DialogWindow;
using Planet.Controller.Shared.Windows.MessageWindow;
using Planet.Model.View.Windows;

namespace Planet.Controller.Shared.Windows.RateUsWindow
{
    public interface IBadReviewInputWindowController : IMultipleInputWindowController
    {
        void ShowInput(IMultipleInputWindowViewModel model = null);
    }

    public interface IFancyMessageWindowController : IMessageWindowController
    {
        void ShowBadReviewSentMessage();
        void ShowFutureBonusMessage(int days, int hours);
        void ShowThanksForGoodReviewMessage();
    }

    public interface IGoodReviewDialogWindowController : IDialogWindowController
    {
        void ShowDialog();
    }

    public interface IRateUsWindowController : IDialogWindowController
    {
        /// <summary>
        /// This hides the inherited Closed of IDialogWindowController. Code holding this interface
        /// subscribes to the int-carrying event, while code holding the base type gets the other
        /// one.
        /// </summary>
        event System.Action<Enums.View.WindowButtonType, int> Closed;

        void ShowRateUsDialog();
    }
}
