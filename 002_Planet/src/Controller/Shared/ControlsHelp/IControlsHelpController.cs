using Zenjector.Interface;

namespace Planet.Controller.Shared.ControlsHelp
{
	/// <summary>
	/// Presents controls help view controller.
	/// </summary>
	public interface IControlsHelpController : Planet.Controller.IInteractableViewController, IReleasable
	{
		/// <summary>
		/// Toggles the state of the controls help window.
		/// </summary>
		/// <param name="state">If set to <c>true</c> show controls help window.</param>
		void ToggleState(bool? state = null);
	}
}
