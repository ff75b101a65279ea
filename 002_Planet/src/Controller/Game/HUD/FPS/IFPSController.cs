using Zenjector.Interface;
using Planet.Tools.NGUIExtensions;

namespace Planet.Controller.Game.HUD.FPS
{
	/// <summary>
	/// Controller side. It exposes only Show, and the view receives the values.
	/// </summary>
	public interface IFPSController : IViewController, IReleasable
	{
		UISprite Widget { get; }

		void SetAnchor(AnchorAdvanced anchorAdvanced);
	}
}
