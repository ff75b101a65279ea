using Zenjector.Interface;
using System;
using Planet.Controller.Shared.Windows.InputWindow;
using Planet.Enums.View;

namespace Planet.Controller.Shared.Windows.SliderWindow
{
	/// <summary>
	/// Slider and message window controller.
	/// </summary>
	public interface ISliderWindowController : IInputWindowController
	{
		/// <summary>
		/// Occurs when window closed.
		/// </summary>
		event Action<WindowButtonType, int> Closed;

		/// <summary>
		/// currentValue should be between minValue and maxValue; price is shown with it.
		/// </summary>
		void Show(int minValue, int maxValue, int currentValue, long price);
	}
}
