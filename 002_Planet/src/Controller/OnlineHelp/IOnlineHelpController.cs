/*
 * Online help controller that adds no members of its own beyond its interactable-view and release
 * contracts.
 */
using Zenjector.Interface;

namespace Planet.Controller.OnlineHelp
{
	public interface IOnlineHelpController : IInteractableViewController, IReleasable
	{
	}
}
