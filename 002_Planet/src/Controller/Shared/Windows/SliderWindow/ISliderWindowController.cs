using Zenjector.Interface;

namespace Planet.Controller.Shared.Windows.SliderWindow
{
	/// <summary>
	/// Slider and message window controller.
	/// </summary>
	public interface ISliderWindowController : IModalViewController
	{
		/// <summary>
		/// Occurs when window closed.
		/// </summary>
		event System.Action Closed;
		/// <summary>
		/// Occurs when window canceled.
		/// </summary>
		event System.Action Canceled;
		/// <summary>
		/// Occurs when Apply button clicked.
		/// </summary>
		event System.Action Applied;

        /// <summary>
        /// Shows the window with specified message.
        /// </summary>
        /// <param name="message">Message.</param>
        void Show(string message);
		void SetApplyButtonText(string value);
		void SetCancelButtonText(string value);
		/// <summary>
		/// Title and button texts are set one call at a time, unlike the three-button dialogs,
		/// which take them all in Show. SetDamage takes an int.
		/// </summary>
		void SetTitleText(string value);
		/// <summary>
		/// Sets the damage.
		/// </summary>
		/// <param name="value">Damage value.</param>
		void SetDamage(int value);
	}
}
