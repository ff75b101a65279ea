/*
 * Death dialog built on the shared dialog window controller. It fills the dialog view's text and
 * button labels, then opens it through the base class's ShowView.
 */
using Planet.View;
using Planet.View.Game.Survival;
using Planet.View.Shared.Windows.DialogWindow;
using Planet.Enums;
using Planet.Controller.Shared.Windows.DialogWindow;
using Planet.Tools.Map;
using Planet.Controller.Shared.AdsTools;

namespace Planet.Controller.Game.Survival
{
    class DieWindowController : DialogWindowController, IDieWindowController
    {
        private readonly IDieWindowView _view;
        public DieWindowController(IViewStack viewStack, IDieWindowView view, IModalViewStack modalViewStack, IAdsToolsController adsToolsController)
            : base(viewStack, view, modalViewStack, adsToolsController)
        {
            _view = view;
        }

        public void Show(string deathMessage, Vector2i chunkPosition, bool showCreativeButton)
        {
            // The chunk coordinates go on a new line after the message. For example, chunk (3, -7)
            // yields "...\r\n[3, -7]". The remaining parameters are a null and two localized
            // labels, for play-creative and respawn.
            _view.SetParameters(deathMessage + "\r\n" + $"[{chunkPosition.X}, {chunkPosition.Z}]", null, LangResources.Windows.PlayCreative, LangResources.Common.Respawn);
            ShowView();
            // The creative-button flag reaches the view only here, after ShowView has run.
            _view.SetNegativeButtonAnchors(showCreativeButton);
        }
    }
}
