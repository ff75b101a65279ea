using System;
using Zenjector.Interface;

namespace Planet.Controller.Shared.Windows.MessageWindow
{
	/// <summary>
	/// Single-message window. Closed carries no arguments, unlike the dialogs that report a button.
	/// </summary>
	public interface IMessageWindowController : IReleasable
	{
		/// <summary>
		/// Occurs when window closed.
		/// </summary>
		event Action Closed;

		/// <summary>
		/// Show window with specified message.
		/// </summary>
		/// <param name="message">Message.</param>
		void Show(string message);
	}
}
