/*
 * Declares a purchase dialog whose only own member shows it for one product store item.
 */
using Planet.Controller.Shared.Windows.DialogWindow;
using Planet.Model.Store;

namespace Planet.Controller.Store.BuyStoreItemWindow
{
    public interface IBuyStoreItemWindowController : IDialogWindowController
    {
        void Show(IProductStoreItem productStoreItem);
    }
}
