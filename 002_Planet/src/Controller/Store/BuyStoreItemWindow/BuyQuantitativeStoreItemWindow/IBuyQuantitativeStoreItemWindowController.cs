/*
 * Declares an internal quantity purchase dialog, visible only inside its assembly. It has Show
 * overloads with and without an amount, and a Closed event that carries the button and an int.
 */
using System;
using Planet.Controller.Shared.Windows.DialogWindow;
using Planet.Enums.View;
using Planet.Model.Store;

namespace Planet.Controller.Store.BuyStoreItemWindow.BuyQuantitativeStoreItemWindow
{
    internal interface IBuyQuantitativeStoreItemWindowController : IDialogWindowController
    {
        event Action<WindowButtonType, int> Closed;

        void Show(IInventoryProductStoreItem productStoreItem, int amount);
        void Show(IInventoryProductStoreItem productStoreItem);
    }
}
