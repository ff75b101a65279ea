/*
 * Dialog window with a text input that exposes the input control and its current text.
 * SetParameters adds the initial text, maxChars (default 0), and focus and font flags that default
 * to false.
 */
using Planet.Controller.Shared.Windows.InputWindow;
using Planet.Enums.View;
using Planet.Tools.NGUIExtensions;
using Planet.View.Shared.Windows.DialogWindow;

namespace Planet.View.Shared.Windows.InputWindow
{
	public interface IInputWindowView : IDialogWindowView
	{
		UIInputAdvanced Input { get; }
		string InputText { get; }

		void SetParameters(string windowName, string message, string inputText, string positiveButton, string negativeButton, int maxChars = 0, bool focus = false, bool trueTypeFont = false);
		/// <summary>
		/// Because the parameter is params, callers can pass validation symbols as separate chars
		/// or as one array.
		/// </summary>
		void SetValidationSymbols(params char[] validationSymbols);
	}
}
