/*
 * Report-a-problem window, which is also an input window, with general and update-problem variants
 * that can each prefill an email.
 */
using Zenjector.Interface;
using Planet.Controller.Shared.Windows.InputWindow;
namespace Planet.Controller.Shared.Windows.ReportProblemWindow
{
    /// <summary>
    /// Controller of "Report a problem" window
    /// </summary>
    public interface IReportProblemWindowController : IViewController, IReleasable, IInputWindowController
    {
        void ShowProblemReport(string initialEmail = null);
        void ShowUpdateProblem(string initialEmail = null);
    }
}
