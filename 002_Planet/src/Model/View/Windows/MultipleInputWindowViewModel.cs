/*
 * Holds the three input strings and an error value for a multiple-input window. Every setter is
 * private, so only Initialize can change them.
 */
using Planet.Controller.MultipleInputWindow;

namespace Planet.Model.View.Windows
{
  internal class MultipleInputWindowViewModel : IMultipleInputWindowViewModel
  {
    public MultipleInputWindowController.Errors Errors { get; private set; }
    public string    FirstInputText  { get; private set; }
    public string    SecondInputText { get; private set; }
    public string    ThirdInputText  { get; private set; }

    /// <summary>
    /// Callers that pass no error get Ok, so a plain refresh also clears any earlier error.
    /// </summary>
    public void Initialize(string inputText, string secondInputText, string thirdInputText,
      MultipleInputWindowController.Errors errors = MultipleInputWindowController.Errors.Ok)
    {
      FirstInputText = inputText;
      SecondInputText = secondInputText;
      ThirdInputText = thirdInputText;
      Errors = errors;
    }
  }
}
