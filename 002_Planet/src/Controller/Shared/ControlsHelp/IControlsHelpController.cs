using Zenjector.Interface;
using System;

namespace Planet.Controller.Shared.ControlsHelp
{
	/// <summary>
	/// Presents controls help view controller.
	/// </summary>
	public interface IControlsHelpController : Planet.Controller.IInteractableViewController, IReleasable, IViewController
	{
		event Action Closed;

		/// <summary>
		/// inGame picks the in-game layout.
		/// </summary>
		void Show(bool inGame);
	}
}
