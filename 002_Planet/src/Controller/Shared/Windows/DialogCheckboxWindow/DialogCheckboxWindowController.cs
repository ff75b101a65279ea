/*
 * Adds a checkbox to the generic dialog. Each Show method fills a title, a message, a checkbox
 * label and two button labels. On close, the base dialog handling runs first: it closes on
 * Positive, resets the ad flag and raises the base events. After that, the button and the checkbox
 * state read from the view go to the single Closed subscriber.
 */
using System;
using Planet.Model.Options;
using Planet.View;
using Planet.View.Shared.Windows.DialogCheckboxWindow;
using static Planet.Enums.LangResources;
using Planet.Enums.View;
using Planet.Controller.Shared.AdsTools;

namespace Planet.Controller.Shared.Windows.DialogCheckboxWindow
{
	using Windows = Planet.Enums.LangResources.Windows;

    public class DialogCheckboxWindowController : DialogWindow.DialogWindowController, IDialogCheckboxWindowController
    {
		private readonly IDialogCheckboxWindowView _view;

		private Action<WindowButtonType, bool> _closed;


		public event Action<WindowButtonType, bool> Closed
		{
			add
			{
				// Subscribing replaces the previous handler, so only one receives the button and
				// checkbox value.
				_closed = null;
				_closed += value;
			}
			remove { _closed -= value; }
		}

        
		public DialogCheckboxWindowController(IViewStack viewStack, IDialogCheckboxWindowView view, IModalViewStack modalViewStack, IAdsToolsController adsToolsController) 
			: base(viewStack, view, modalViewStack, adsToolsController)
		{
			_view = view;
		}

		public void ShowChangesRollbackDialog(string ttlValue)
		{
			// ttlValue is inserted into the rollback message format.
			_view.SetParameters(Messages.ChangesRollback, string.Format(Messages.ChangesRollbackMessage, ttlValue), Messages.NeverShown, ChunkRent.RentChunk, Windows.Cancel);
            ShowView();
		}

        public void ShowSpawnZoneSurvivalRestrictionDialog()
        {
            _view.SetParameters(ChunkRent.SpawnZoneBuild, Messages.ArrowDescriptionSurvival, Messages.NeverShown, Windows.Ok, Windows.Cancel);
            ShowView();
        }

		protected virtual void OnClosed(WindowButtonType windowButtonType, bool value)
		{
			var action = _closed;
			if (action != null)
			{
				action(windowButtonType, value);
			}
		}
        
        /// <summary>
        /// Overrides the handler the base constructor attached to the view, so every view close
        /// comes through here.
        /// </summary>
        protected override void ViewOnClosed(WindowButtonType windowButtonType)
        {
			base.ViewOnClosed(windowButtonType);

			// The checkbox value is read after the base handling and is passed to the two-argument
			// Closed event.
			OnClosed(windowButtonType, _view.Value);
        }
	}
}
