using Planet.Controller.Friendship;
using Planet.Controller.GenderAgeSelection;
using Planet.Controller.MainMenu.UpdateWindow;
using Planet.Controller.MultipleInputWindow;
using Planet.Controller.Shared.Windows.DialogCheckboxWindow;
using Planet.Controller.Shared.Windows.DialogWindow;
using Planet.Controller.Shared.Windows.InputWindow;
using Planet.Controller.Shared.Windows.MessageWindow;
using Planet.Controller.Shared.Windows.RateUsWindow;
using Planet.Controller.Shared.Windows.SliderWindow;
using Planet.Controller.Shared.Windows.ThreeButtonsCheckboxDialogWindow;
using Planet.Controller.Shared.Windows.ThreeButtonsDialogWindow;

namespace Planet.Service.ModalWindowsService
{
	/// <summary>
	/// Single access point for the modal window controllers: dialogs, checkbox dialogs, input and
	/// multiple-input windows, messages, sliders, review and rate-us prompts, gender and age
	/// selection, and the update window. Each controller is a read-only property, so callers cannot
	/// replace them. A shown-window flag and one method that hides the open windows cover all of
	/// them together.
	/// </summary>
	public interface IWindowsService
	{
		IBadReviewInputWindowController BadReviewInputWindowController { get; }
		IDialogCheckboxWindowController DialogCheckboxWindowController { get; }
		IDialogWindowController DialogWindowController { get; }
		IFancyMessageWindowController FancyMessageWindowController { get; }
		ITwoCheckboxDialogWindowController TwoCheckboxDialogWindowController { get; }
		IGenderAgeSelectionWindowController GenderAgeSelectionWindowController { get; }
		/// <summary>
		/// One flag covers every modal window rather than one flag per controller.
		/// </summary>
		bool IsAnyModalWindowShown { get; }
		IGoodReviewDialogWindowController GoodReviewDialogWindowController { get; }
		IInputWindowController InputWindowController { get; }
		IMessageWindowController MessageWindowController { get; }
		IMultipleInputWindowController MultipleInputWindowController { get; }
		IRateUsWindowController RateUsWindowController { get; }
		ISliderWindowController SliderWindowController { get; }
		IThreeButtonsCheckboxDialogWindowController ThreeButtonsCheckboxDialogWindowController { get; }
		IThreeButtonsDialogWindowController ThreeButtonsDialogWindowController { get; }
		IUpdateWindowController UpdateWindowController { get; }

		/// <summary>
		/// Takes no arguments, so it acts on whatever windows are open rather than a chosen one.
		/// </summary>
		void HideOpenedWindows();
	}
}
