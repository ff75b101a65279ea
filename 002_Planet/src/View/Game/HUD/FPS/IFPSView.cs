using Planet.Tools.NGUIExtensions;
using Zenjector.Interface;

namespace Planet.View.Game.HUD.FPS
{
	/// <summary>
	/// FPS display. The value comes in through UpdateText as a float.
	/// Frame-rate display exposed as an NGUI sprite so it can be anchored.
	/// </summary>
	public interface IFPSView : IView
	{
		/// <summary>
		/// Shows the FPS counter.
		/// </summary>
		void Show();
		/// <summary>
		/// Updates the FPS by specified value.
		/// </summary>
		void UpdateText(float fps);
		UISprite Widget { get; }
		/// <summary>
		/// AnchorAdvanced comes from the project's NGUI extensions, not NGUI itself.
		/// </summary>
		void SetAnchor(AnchorAdvanced anchor);
	}
}
