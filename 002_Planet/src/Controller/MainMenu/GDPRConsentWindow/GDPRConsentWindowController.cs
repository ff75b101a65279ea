/*
 * Wraps the consent window view: ShowConsentDialog passes the application name to the view and
 * shows it. When the view reports a close, the controller closes itself and then forwards the
 * pressed button to its Closed subscriber. Closed holds at most one handler, because adding
 * replaces whatever was there and removing clears it whatever delegate is passed. Release unhooks
 * the view event before the base release runs.
 */
using System;
using System.Collections.Generic;
using Planet.Controller.Shared.AdsTools;
using Planet.Enums.View;
using Planet.View;
using Planet.View.MainMenu.GDPRConsentWindow;

namespace Planet.Controller.MainMenu.GDPRConsentWindow
{
    public class GDPRConsentWindowController : InteractableViewController, IGDPRConsentWindowController
    {
        public event Action<WindowButtonType> Closed
        {
            add
            {
                _closed = null;
                _closed += value;
            }
            remove
            {
                _closed = null;
            }
        }

        private readonly IGDPRConsentWindowView _view;

        private Action<WindowButtonType> _closed;

        public GDPRConsentWindowController(IViewStack viewStack, IAdsToolsController adsToolsController, IGDPRConsentWindowView view) : base(viewStack, adsToolsController, view)
        {
            _view = view;
            _view.Closed += ViewOnClosed;
        }

        protected virtual void ViewOnClosed(WindowButtonType windowButtonType)
        {
            // The controller closes before raising Closed, so the handler runs with this window
            // already closed.
            Close(false);
            OnClosed(windowButtonType);
        }

        protected virtual void OnClosed(WindowButtonType windowButtonType)
        {
            // A local copy keeps the null check and the call on the same delegate.
            var closed = _closed;
            if (closed != null)
            {
                closed(windowButtonType);
            }
        }

        public override IList<Zenjector.Interface.IReleasable> Release()
        {
            _view.Closed -= ViewOnClosed;
            return base.Release();
        }

        public void ShowConsentDialog(string applicationName)
        {
            _view.SetParameters(applicationName);
            ShowView();
        }
    }
}
