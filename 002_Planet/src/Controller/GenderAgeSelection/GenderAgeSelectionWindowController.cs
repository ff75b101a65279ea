/*
 * Wraps a dialog view that reports an age and a gender. When the view raises Closed, the
 * controller closes the dialog with Close(false) and then passes the same two values on to its own
 * Closed subscribers.
 */
using System;
using Planet.Controller.Shared.AdsTools;
using Planet.Controller.Shared.Windows.DialogWindow;
using Planet.Enums;
using Planet.View;
using Planet.View.GenderAgeSelection;
using Zenjector.Interface;

namespace Planet.Controller.GenderAgeSelection
{
    public class GenderAgeSelectionWindowController : DialogWindowController, IGenderAgeSelectionWindowController
    {
        public event Action<int, Gender> Closed;

        public GenderAgeSelectionWindowController(IViewStack viewStack, IGenderAgeSelectionWindowView view,
            IModalViewStack modalViewStack, IAdsToolsController adsToolsController)
            : base(viewStack, view, modalViewStack, adsToolsController)
        {
            view.Closed += OnClosed;
        }

        private void OnClosed(int age, Gender gender)
        {
            Close(false);
            // The null check skips notification when nobody has subscribed, because invoking a
            // null delegate would throw.
            if (Closed != null)
                Closed(age, gender);
        }
    }
}
