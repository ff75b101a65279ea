/*
 * Three-button dialog with an extra checkbox. The Checkbox flag in the configuration shows or
 * hides it, its label is set along with the other texts, and Value reports whether it is ticked.
 */
using Planet.View.UIRootInheritor;
using Planet.Enums;
using Planet.Service.Localization;
using Planet.View.Shared.Windows.ThreeButtonDialogWindow;
using UnityEngine;
using Zenjector.Impl;
using Zenjector.Module;

namespace Planet.View.Shared.Windows.ThreeButtonsCheckboxDialogWindow
{
    internal class ThreeButtonsCheckboxDialogWindowView : ThreeButtonsDialogWindowView, IThreeButtonsCheckboxDialogWindowView
    {
        [Specify("Checkbox")] private UIToggle _checkbox;
        [Specify("Checkbox/Label")] private UILabel _checkboxLabel;

        public ThreeButtonsCheckboxDialogWindowView([Resource("Prefabs/View/Shared/Windows/ThreeButtonsCheckboxDialogWindow", ScenePath = "UIRoot/ModalWindowsPanel")] Zenjector.TestableGameObject obj, IUIRootInheritor inheritor, ILocalizationService localizationService)
            : base(obj, inheritor, localizationService)
        {
        }

        public bool Value
        {
            // Read straight from the toggle, so it reflects the box as the user left it.
            get { return _checkbox.value; }
        }

        public override void SetConfiguration(Configuration configuration)
        {
            // The checkbox is handled before the base layout runs; with OneButton (0) the flag is
            // clear, so the checkbox is hidden.
            _checkbox.gameObject.SetActive((configuration & Configuration.Checkbox) != 0);
            base.SetConfiguration(configuration);
        }


        public void SetParameters(string windowName, string messageText, string checkboxText = "",
            string positiveButton = null, string negativeButton = null, string neutralButton = null)
        {
            // Each button text is passed to its own slot; the negative button falls back to Cancel.
            base.SetParameters(
                windowName,
                messageText,
                positiveButton,
                negativeButton ?? LangResources.Windows.Cancel,
                neutralButton);

            // The label defaults to an empty string, so a call without checkboxText clears any
            // earlier label.
            _checkboxLabel.text = checkboxText;
        }
    }
}
