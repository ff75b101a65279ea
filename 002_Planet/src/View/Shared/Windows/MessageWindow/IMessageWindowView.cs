/*
 * Modal window that shows a title and a message with a single negative button, whose text defaults
 * to null.
 */
using Planet.Controller.Shared.Windows.MessageWindow;
using Planet.Enums.View;
using Zenjector.Interface;

namespace Planet.View.Shared.Windows.MessageWindow
{
	public interface IMessageWindowView : IModalView
	{
		void SetParameters(string windowName, string messageText, string negativeButton = null);
	}
}
