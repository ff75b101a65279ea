/*
 * Dialog window for an inventory product bought in a given amount. Show takes the item and an
 * amount, MaxValue exposes an upper bound, and Closed reports the button together with an int.
 */
using System;
using Planet.Enums.View;
using Planet.Model.Store;
using Planet.View.Shared.Windows;
using Planet.View.Shared.Windows.DialogWindow;

namespace Planet.View.Store.BuyStoreItemWindow.BuyQuantitativeStoreItemWindow
{
    internal interface IBuyQuantitativeStoreItemWindowView : IDialogWindowView
    {
        event Action<WindowButtonType, int> Closed;

        int MaxValue { get; }

        void Show(IInventoryProductStoreItem productStoreItem, int amount);
    }
}
