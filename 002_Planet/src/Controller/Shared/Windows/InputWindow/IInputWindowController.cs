using Planet.Enums;
using System;
using System.Text.RegularExpressions;
using Zenjector.Interface;

namespace Planet.Controller.Shared.Windows.InputWindow
{
	/// <summary>
	/// Input window controller.
	/// </summary>
	public interface IInputWindowController : IModalViewController
	{
		/// <summary>
		/// Occurs when input window closed.
		/// </summary>
		event Action Closed;
		/// <summary>
		/// Occurs when input window canceled.
		/// </summary>
		event Action Canceled;
		/// <summary>
		/// Occurs when apply button clicked.
		/// </summary>
		event Action<string> Applied;
		/// <summary>
		/// Occurs when input text changed.
		/// </summary>
		event Action<Func<string, string>> TextChanging;
		/// <summary>
		/// Occurs when input field selected.
		/// </summary>
		event Action Selected;

		/// <summary>
		/// Gets or sets the input text.
		/// </summary>
		string InputText { set;get;}

		/// <summary>
		/// TextChanging hands listeners a Func&lt;string, string&gt; rather than the text itself.
		/// </summary>
		void Show();
		void SetTitleText(string value);
		void SetDescriptionText(string value);
		void SetApplyButtonText(string value);
		void SetCancelButtonText(string value);

		void SetRegularExpression(Regex regex);
		/// <summary>
		/// Length bounds are given as min and max. The allowed pattern is set separately through
		/// SetRegularExpression.
		/// </summary>
		void SetLengthRange(int min, int max);
	}
}
