/*
 * Runs the problem-report window, in a general or an update-problem variant, together with the
 * dialogs that follow it. When the view closes, the message and email are trimmed. A positive
 * press with a valid email sends the report and shows a confirm dialog, while an invalid email
 * opens a warning dialog that holds the input. From that warning the report is either sent anyway
 * or the input is reopened. Handlers on the shared DialogWindowController are added just before
 * each dialog opens and remove themselves on their first call.
 */
using Planet.Controller.Shared.AdsTools;
using Planet.Controller.Shared.Windows.InputWindow;
using Planet.Enums;
using static Planet.Enums.LangResources;
using Planet.Enums.View;
using Planet.Model.View.Windows;
using Planet.Service.ModalWindowsService;
using Planet.Tools;
using Planet.View;
using Planet.View.Shared.Windows.ReportProblemView;
using System.Text.RegularExpressions;
using UnityEngine;
using LangWindows = Planet.Enums.LangResources.Windows;

namespace Planet.Controller.Shared.Windows.ReportProblemWindow
{
    #region Class

    internal class ReportProblemWindowController : InputWindowController, IReportProblemWindowController
    {
        #region Constructors

        public ReportProblemWindowController(IViewStack viewStack, IReportProblemView view,
            IModalViewStack modalViewStack, IAdsToolsController adsToolsController, IWindowsService windowsService)
            : base(viewStack, view, modalViewStack, adsToolsController)
        {
            _view = view;
            _windowsService = windowsService;

            // Routes the view's close, with its message and email, to the three-argument
            // ViewOnClosed. The one-argument overload called from there is the inherited close
            // handling.
            _view.Closed += ViewOnClosed;
        }

        #endregion

        #region MonoBehaviour

        #endregion

        #region Methods

        public void ShowProblemReport(string initialEmail = null)
        {
            // _type is kept in a field, so a report sent later from the incorrect-email dialog
            // still carries the variant chosen here.
            _type = ProblemReportType.General;
            SetParameters(Messages.ProblemReportTitle, Messages.EnterMessage,
                Messages.EmailForFeedback, initialEmail ?? string.Empty, Messages.ReportTheProblem, LangWindows.Cancel);
            ShowView(true);
        }

        public void ShowUpdateProblem(string initialEmail = null)
        {
            _type = ProblemReportType.Update;
            SetParameters(Messages.UpdateProblemTitle, Messages.DescribeYourProblem,
                Messages.EnterYourEmail, initialEmail ?? string.Empty, Messages.Send, LangWindows.Cancel);
            ShowView(true);
        }

        private void ProblemReportConfirmDialogOnClosed(WindowButtonType windowButtonType)
        {
            // Removed on the first call, so a later close of the shared dialog opened by other
            // code does not run this handler again.
            _windowsService.DialogWindowController.Closed -= ProblemReportConfirmDialogOnClosed;

            switch (windowButtonType)
            {
                case WindowButtonType.Positive:
                    // SupportUrl is used unless it is null or empty, in which case
                    // Constants.MarketURL is opened.
                    Application.OpenURL(string.IsNullOrEmpty(SupportUrl)
                        ? Constants.MarketURL
                        : SupportUrl);
                    break;
            }
        }

        private void ReportProblemIncorrectEmailDialogClosed(WindowButtonType windowButtonType, object reportData)
        {
            _windowsService.DialogWindowController.ClosedWithArg -= ReportProblemIncorrectEmailDialogClosed;

            // reportData is the Couple built in ViewOnClosed, with email first and message second.
            // If it is absent or of another type, inputData is null.
            var inputData = reportData as Couple<string, string>;

            switch (windowButtonType)
            {
                case WindowButtonType.Positive:
                    // A positive answer closes the report window and sends the report with the
                    // email as entered, without checking it again.
                    ViewOnClosed(windowButtonType);

                    if (inputData != null)
                    {
                        ProblemReportSender.SendReportAProblem(inputData.First, inputData.Second, _type);
                        _windowsService.DialogWindowController.Closed += ProblemReportConfirmDialogOnClosed;
                        _windowsService.DialogWindowController.ShowProblemReportConfirm();
                    }
                    break;
                case WindowButtonType.Negative:
                case WindowButtonType.Neutral:
                    // Other answers reopen the input through Show, restoring the entered email and
                    // message when data is present, or passing nulls otherwise.
                    if (inputData == null)
                    {
                        Show();
                    }
                    else
                    {
                        Show(inputData.First, inputData.Second);
                    }
                    break;
            }
        }

        private void ViewOnClosed(WindowButtonType windowButtonType, string message, string email)
        {
            // Trimming happens first, so an address with surrounding spaces can still validate,
            // while a blank email fails IsValid.
            message = message.Trim();
            email = email.Trim();

            switch (windowButtonType)
            {
                case WindowButtonType.Positive:
                    if (IsValid(email))
                    {
                        ProblemReportSender.SendReportAProblem(email, message, _type);
                        ViewOnClosed(windowButtonType);
                        _windowsService.DialogWindowController.Closed += ProblemReportConfirmDialogOnClosed;
                        _windowsService.DialogWindowController.ShowProblemReportConfirm();
                    }
                    else
                    {
                        // The inherited close handling is not called on this path. The entered
                        // text travels with the dialog, so its handler can restore it or send it.
                        var data = new Couple<string, string>(email, message);
                        _windowsService.DialogWindowController.ClosedWithArg += ReportProblemIncorrectEmailDialogClosed;
                        _windowsService.DialogWindowController.ShowReportProblemIncorrectEmailDialog(data);
                    }
                    break;
                case WindowButtonType.Negative:
                case WindowButtonType.Neutral:
                    ViewOnClosed(windowButtonType);
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(windowButtonType));
            }
        }

        private bool IsValid(string emailAddress)
        {
            return new Regex(
                    @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z",
                    RegexOptions.IgnoreCase)
                .IsMatch(emailAddress);
        }

        private void SetParameters(string windowName, string message, string emailLabel, string initialEmail,
           string positiveButton, string negativeButton)
        {
            _view.SetParameters(windowName, message, emailLabel, initialEmail, positiveButton, negativeButton);
        }

        private void Show(string email = null, string message = null)
        {
            // Passes the email before the message, in the same order as the Couple, under the
            // feedback email label.
            _view.SetParameters(Messages.EmailForFeedback, email, message);
            ShowView(true);
        }

        #endregion

        #region Fields

        private const string SupportUrl = "https://support.example/content/support-form?platform=googleplay";

        private readonly IReportProblemView _view;
        private readonly IWindowsService _windowsService;

        private ProblemReportType _type;

        #endregion

        #region Properties

        protected override bool ShowAds => false;

        #endregion
    }

    #endregion
}
