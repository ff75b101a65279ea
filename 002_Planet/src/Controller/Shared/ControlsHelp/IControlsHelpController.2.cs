using System;

namespace Planet.Controller.Shared.ControlsHelp
{
    /// <summary>
    /// Shows the controls help either in game or from the menu.
    /// </summary>
    public interface IControlsHelpController : IViewController
    {
        event Action Closed;

        /// <summary>
        /// inGame picks the in-game layout.
        /// </summary>
        void Show(bool inGame);
    }
}
