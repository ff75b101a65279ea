/*
 * Dialog window contract shown with a death message, a chunk position and a flag for the creative
 * button.
 */
using Planet.Tools.Map;
using Planet.Controller.Shared.Windows.DialogWindow;

namespace Planet.Controller.Game.Survival
{
    public interface IDieWindowController : IDialogWindowController
    {
        void Show(string deathMessage, Vector2i chunkPosition, bool showCreativeButton);
    }
}
