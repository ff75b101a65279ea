using Zenjector.Interface;

namespace Planet.Controller.OnlineHelp
{
	public interface IOnlineHelpController : IInteractableViewController, IReleasable
	{
		/// <summary>
		/// Same ToggleState(bool?) shape as IControlsHelpController. null is the default.
		/// </summary>
		void ToggleState(bool? state = null);
	}
}
