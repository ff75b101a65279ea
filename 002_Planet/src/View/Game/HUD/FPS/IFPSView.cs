namespace Planet.View.Game.HUD.FPS
{
	/// <summary>
	/// FPS display. The value comes in through UpdateText as a float.
	/// </summary>
	public interface IFPSView
	{
		/// <summary>
		/// Shows the FPS counter.
		/// </summary>
		void Show();
		/// <summary>
		/// Updates the FPS by specified value.
		/// </summary>
		void UpdateText(float fps);
	}
}
