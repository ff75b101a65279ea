/*
 * A dialog window with two checkboxes that reports the closing button's result together with both
 * checkbox states. SetParameters fills the checkbox labels and initial values, then passes the
 * rest to the base dialog setup. OnClosed closes the window before raising Closed.
 */
using System;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Service.Localization;
using Planet.View.Shared.Windows.DialogWindow;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Module;

namespace Planet.View.Friendship
{
  public class TwoCheckboxDialogWindowView : DialogWindowView, ITwoCheckboxDialogWindowView
  {
    public TwoCheckboxDialogWindowView([Resource("Prefabs/View/Shared/Windows/TwoCheckboxDialogWindow", ScenePath = "UIRoot/ModalWindowsPanel")] TestableGameObject obj, UIRootInheritor.IUIRootInheritor inheritor, ILocalizationService localizationService) :
      base(obj, inheritor, localizationService)
    {
      // Turns off closing by a click outside the window.
      CloseByOutsideClick = false;
    }

    [Specify("FirstCheckbox/Label")]
    private readonly UILabel _firstCheckboxLabel;

    [Specify("FirstCheckbox")]
    private readonly UIToggle _firstCheckboxToggle;

    [Specify("SecondCheckbox/Label")]
    private readonly UILabel _secondCheckboxLabel;

    [Specify("SecondCheckbox")]
    private readonly UIToggle _secondCheckboxToggle;

    public event Action<WindowButtonType, bool, bool> Closed;

    public void SetParameters(string windowName, string messageText, string positiveButton, string negativeButton, bool firstCheckbox, string firstCheckboxText, bool secondCheckbox, string secondCheckboxText)
    {
      _firstCheckboxLabel.text = firstCheckboxText;
      _secondCheckboxLabel.text = secondCheckboxText;

      _firstCheckboxToggle.value = firstCheckbox;
      _secondCheckboxToggle.value = secondCheckbox;

      // The four-argument base overload fills the title, message and button texts.
      SetParameters(windowName, messageText, positiveButton, negativeButton);
    }

    protected override void OnClosed(WindowButtonType result)
    {
      Close();

      if (Closed != null)
      {
        // The toggle values are read at close time, so they reflect what was left checked.
        Closed.Invoke(result, _firstCheckboxToggle.value, _secondCheckboxToggle.value);
      }
    }
  }
}
