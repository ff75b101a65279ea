/*
 * Shows the rate-us dialog and reports how it was closed. When the view closes, the inherited
 * close handling runs first. Then the Closed event receives the pressed button and the view's
 * current rating value, and the slider is reset for the next showing.
 */
using Planet.Controller.Shared.AdsTools;
using Planet.Controller.Shared.Windows.DialogWindow;
using Planet.Enums.View;
using Planet.View;
using Planet.View.Shared.Windows.RateUsWindowView;
using System;

namespace Planet.Controller.Shared.Windows.RateUsWindow
{
    #region Class

    public class RateUsWindowController : DialogWindowController, IRateUsWindowController
    {
        #region Constructors

        public RateUsWindowController(IViewStack viewStack, IRateUsWindowView view, IModalViewStack modalViewStack,
            IAdsToolsController adsToolsController)
            : base(viewStack, view, modalViewStack, adsToolsController)
        {
            _view = view;
        }

        public event Action<WindowButtonType, int> Closed
        {
            // Adding a handler first drops any earlier ones, so at most one subscriber is kept.
            // Adding A and then B leaves only B to be called.
            add
            {
                _closed = null;
                _closed += value;
            }
            // Removing works as on a normal event, so a handler that was already replaced by a
            // later add is simply not found.
            remove { _closed -= value; }
        }

        #endregion

        #region Methods

        public void ShowRateUsDialog()
        {
            ShowView();
        }

        protected override void ViewOnClosed(WindowButtonType windowButtonType)
        {
            base.ViewOnClosed(windowButtonType);
            OnClosed(windowButtonType, _view.Value);
            // The reset comes after the rating is read. In the other order, subscribers would get
            // the reset value instead of the player's choice.
            _view.ResetSliderValue();
        }

        private void OnClosed(WindowButtonType windowButtonType, int rating)
        {
            _closed?.Invoke(windowButtonType, rating);
        }

        #endregion

        #region Fields

        private readonly IRateUsWindowView _view;
        private Action<WindowButtonType, int> _closed;

        #endregion

        #region Properties

        protected override bool ShowAds => false;

        #endregion
    }

    #endregion
}
