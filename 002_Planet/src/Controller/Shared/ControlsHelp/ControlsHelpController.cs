/*
 * Shows the controls help screen through the offsettable base controller, then has the view build
 * its help items for in-game or menu use. The view is shown first, so the items are filled into an
 * already visible view.
 */
using Planet.View;
using Planet.View.MainMenu.ControlsHelpView;

namespace Planet.Controller.Shared.ControlsHelp
{
	public class ControlsHelpController : OffsettableViewController, IControlsHelpController
	{
		private readonly IControlsHelpView _view;

		public ControlsHelpController(IViewStack viewStack, IControlsHelpView view, Planet.Controller.Shared.AdsTools.IAdsToolsController adsToolsController) : base(viewStack, adsToolsController, view)
		{
			_view = view;
		}

		public void Show(bool inGame)
		{
			ShowView();
			_view.InitializeControlsHelpItem(inGame);
		}
	}
}
