/*
 * Controls help view with background toggles and an init step that is told whether it runs in
 * game.
 */
using Planet.Enums.View;

namespace Planet.View.MainMenu.ControlsHelpView
{
    public interface IControlsHelpView : IOffsettableView
    {
        void DisableBackground();
        void EnableBackground();
        void InitializeControlsHelpItem(bool inGame);
    }
}
