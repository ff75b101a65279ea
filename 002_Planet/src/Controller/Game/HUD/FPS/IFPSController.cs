/*
 * Controller for the FPS counter, exposing its NGUI sprite widget and an advanced anchor setter.
 */
using Zenjector.Interface;
using Planet.Tools.NGUIExtensions;

namespace Planet.Controller.Game.HUD.FPS
{
	public interface IFPSController : IViewController, IReleasable
	{
		UISprite Widget { get; }

		void SetAnchor(AnchorAdvanced anchorAdvanced);
	}
}
