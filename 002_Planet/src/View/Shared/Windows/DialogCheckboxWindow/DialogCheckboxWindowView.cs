/*
 * Extends the dialog window with a checkbox whose label text is supplied per call and whose state
 * callers read through Value after the window closes.
 */
using Planet.Service.Localization;
using Planet.View.Shared.Windows.DialogWindow;
using Planet.View.UIRootInheritor;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;
using Constants = Planet.Enums.Constants;

namespace Planet.View.Shared.Windows.DialogCheckboxWindow
{
#pragma warning disable 0649

    public class DialogCheckboxWindowView : DialogWindowView, IDialogCheckboxWindowView
	{
		public DialogCheckboxWindowView(
				[Resource("Prefabs/View/Shared/Windows/DialogCheckboxWindow", ScenePath = "UIRoot/ModalWindowsPanel")] TestableGameObject obj,
				IUIRootInheritor inheritor,
				ILocalizationService localizationService
			)
			: base(obj, inheritor, localizationService)
		{
		}

		public bool Value
		{
			get { return _checkbox.value; }
		}

		/// <summary>
		/// Unchecks the box on every call, so a reused window never starts with the previous
		/// answer, then passes the remaining texts to the dialog base.
		/// </summary>
		public void SetParameters(string windowName, string messageText, string checkboxText, string positiveButton = null, string negativeButton = null)
		{
			_checkbox.value = false;
			_checkboxLabel.text = checkboxText;
			base.SetParameters(windowName, messageText, positiveButton, negativeButton);
		}

		[Specify("Checkbox")]
		private UIToggle _checkbox;

		[Specify("Checkbox/Label")]
		private UILabel _checkboxLabel;
	}
}
