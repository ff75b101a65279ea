using Zenjector.Interface;
namespace Planet.Controller.Shared.Windows.ReportProblemWindow
{
    /// <summary>
    /// Controller of "Report a problem" window
    /// </summary>
    public interface IReportProblemWindowController : IViewController, IReleasable
    {
        /// <summary>
        /// The flag tells the window whether chunk renting is present.
        /// </summary>
        void Show(bool isChunkRentingPresent);
    }
}
