/*
 * Input window with three input fields and a neutral button. It is shaped by a Configuration value
 * nested in MultipleInputWindowView and by a view model, and it has a Clear call.
 */
using Planet.Model.View.Windows;
using Planet.Tools.NGUIExtensions;
using Planet.View.Shared.Windows.InputWindow;

namespace Planet.View.Shared.Windows.MultipleInputWindow
{
	public interface IMultipleInputWindowView : IInputWindowView
	{
		UIInputAdvanced FirstInput { get; }
		UIButtonAdv NeutralButton { get; }
		UIInputAdvanced SecondInput { get; }
		UIInputAdvanced ThirdInput { get; }

		void Clear();
		void SetConfiguration(MultipleInputWindowView.Configuration configuration);
		void SetModel(IMultipleInputWindowViewModel model);
	}
}
