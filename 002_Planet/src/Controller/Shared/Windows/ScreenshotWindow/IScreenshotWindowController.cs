using Zenjector.Interface;
namespace Planet.Controller.Shared.Windows.ScreenshotWindow
{
    /// <summary>
    /// Controller of "Screenshot" window
    /// </summary>
    public interface IScreenshotWindowController : IViewController, IReleasable
    {
        /// <summary>
        /// Opens the screenshot window and takes no arguments.
        /// </summary>
        void Show();
    }
}
