/*
 * Extends the three-button dialog with a checkbox and shows the spawn-zone restriction dialog. On
 * close, the base three-button handling runs first, and then the button and the checkbox state go
 * to the single Closed subscriber.
 */
using System;
using Planet.Controller.Shared.AdsTools;
using Planet.Controller.Shared.Windows.ThreeButtonsDialogWindow;
using Planet.Enums;
using Planet.Enums.View;
using Planet.View;
using Planet.View.Shared.Windows.ThreeButtonDialogWindow;
using Planet.View.Shared.Windows.ThreeButtonsCheckboxDialogWindow;

namespace Planet.Controller.Shared.Windows.ThreeButtonsCheckboxDialogWindow
{
    internal class ThreeButtonsCheckboxDialogWindowController : ThreeButtonsDialogWindowController, IThreeButtonsCheckboxDialogWindowController
    {
        private readonly IThreeButtonsCheckboxDialogWindowView _view;
        /// <summary>
        /// Backing delegate for Closed. Adding a handler replaces the previous one.
        /// </summary>
        private Action<WindowButtonType, bool> _closed;

        public ThreeButtonsCheckboxDialogWindowController(IViewStack viewStack, IThreeButtonsCheckboxDialogWindowView view, 
            IModalViewStack modalViewStack, IAdsToolsController adsToolsController) : base(viewStack, view, modalViewStack, adsToolsController)
        {

            _view = view;
        }

        public event Action<WindowButtonType, bool> Closed
        {
            add
            {
                _closed = null;
                _closed += value;
            }
            remove { _closed -= value; }
        }

        public void ShowSpawnZoneRestrictionDialog()
        {
            _view.SetParameters(LangResources.ChunkRent.SpawnZoneBuild, LangResources.Messages.ArrowDescription,
                LangResources.ChunkRent.ShowDirection, LangResources.Windows.Cancel, LangResources.Common.Teleport);
            // Flags combine, so this dialog shows both the checkbox and the neutral button.
            _view.SetConfiguration(ThreeButtonsDialogWindowView.Configuration.Checkbox | ThreeButtonsDialogWindowView.Configuration.NeutralButton);
            ShowView();
        }

        /// <summary>
        /// Virtual so subclasses can change how the checkbox result is reported.
        /// </summary>
        protected virtual void OnClosed(WindowButtonType windowButtonType, bool value)
        {
            _closed?.Invoke(windowButtonType, value);
        }

        protected override void ViewOnClosed(WindowButtonType windowButtonType)
        {
            // The base handling, which closes on Neutral and then defers to the dialog controller,
            // runs before the subscriber is told. The checkbox value is read from the view for
            // every button.
            base.ViewOnClosed(windowButtonType);
            OnClosed(windowButtonType, _view.Value);
        }
    }
}
