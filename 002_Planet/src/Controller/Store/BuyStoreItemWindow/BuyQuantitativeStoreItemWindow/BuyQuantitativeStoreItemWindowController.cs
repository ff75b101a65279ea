/*
 * Shows a buy window for a store product with a quantity held within the view's range. On close,
 * the dialog handling runs first, and then the button and chosen quantity go to the single Closed
 * subscriber.
 */
using System;
using Planet.Controller.Shared.AdsTools;
using Planet.Controller.Shared.Windows.DialogWindow;
using Planet.Model.Store;
using Planet.View;
using Planet.View.Store.BuyStoreItemWindow.BuyQuantitativeStoreItemWindow;
using UnityEngine;

namespace Planet.Controller.Store.BuyStoreItemWindow.BuyQuantitativeStoreItemWindow
{
    internal class BuyQuantitativeStoreItemWindowController : DialogWindowController, IBuyQuantitativeStoreItemWindowController
    {
        private readonly IBuyQuantitativeStoreItemWindowView _view;
        /// <summary>
        /// Backing delegate for Closed. Adding a handler replaces any earlier one.
        /// </summary>
        private Action<Enums.View.WindowButtonType, int> _closed;

        public BuyQuantitativeStoreItemWindowController(IViewStack viewStack, IBuyQuantitativeStoreItemWindowView view, 
            IModalViewStack modalViewStack, IAdsToolsController adsToolsController) : base(viewStack, view, modalViewStack, adsToolsController)
        {
            _view = view;
            _view.Closed += ViewOnClosed;
        }

        public event Action<Enums.View.WindowButtonType, int> Closed
        {
            add
            {
                _closed = null;
                _closed += value;
            }
            remove { _closed -= value; }
        }

        public void Show(IInventoryProductStoreItem productStoreItem, int amount)
        {
            // Keeps the quantity between 1 and the view's MaxValue, e.g. with MaxValue 99, 0
            // becomes 1 and 150 becomes 99.
            amount = Mathf.Clamp(amount, 1, _view.MaxValue);
            _view.Show(productStoreItem, amount);
            ShowView();
        }

        public void Show(IInventoryProductStoreItem productStoreItem)
        {
            // int.MinValue is below the lower bound of 1, so this overload always opens at
            // quantity 1.
            Show(productStoreItem, int.MinValue);
        }

        private void ViewOnClosed(Enums.View.WindowButtonType windowButtonType, int value)
        {
            // Runs the dialog's own close handling before passing the button and the view's value
            // to the subscriber.
            base.ViewOnClosed(windowButtonType);
            _closed?.Invoke(windowButtonType, value);
        }
    }
}
