using Zenjector.Interface;

namespace Planet.Controller.Game.HUD.FPS
{
	/// <summary>
	/// Controller side. It exposes only Show, and the view receives the values.
	/// </summary>
	public interface IFPSController : IViewController, IReleasable
	{
		/// <summary>
		/// Shows the FPS counter.
		/// </summary>
		void Show();
	}
}
