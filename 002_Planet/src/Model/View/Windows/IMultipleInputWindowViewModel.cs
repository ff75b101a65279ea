/*
 * Model for a window with three text inputs and an error value of the controller's Errors type.
 * Initialize sets all three texts, and errors default to Ok.
 */
using Planet.Controller.MultipleInputWindow;

namespace Planet.Model.View.Windows
{
    public interface IMultipleInputWindowViewModel
    {
        MultipleInputWindowController.Errors Errors { get; }
        string FirstInputText { get; }
        string SecondInputText { get; }
        string ThirdInputText { get; }
        void Initialize(string inputText, string secondInputText, string thirdInputText, MultipleInputWindowController.Errors errors = MultipleInputWindowController.Errors.Ok);
    }
}
