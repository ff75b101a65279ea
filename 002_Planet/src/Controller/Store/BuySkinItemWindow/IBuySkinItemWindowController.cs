/*
 * Declares a skin purchase dialog that is shown with a product and a skin texture and exposes a
 * read-only Model.
 */
using Planet.Controller.Shared.Windows.DialogWindow;
using Planet.Model.Store;
using UnityEngine;

namespace Planet.Controller.Store.BuySkinItemWindow
{
    public interface IBuySkinItemWindowController : IDialogWindowController
    {
        IProductStoreItem Model { get; }

        void Show(IProductStoreItem purchaseStoreItem, Texture skinTexture);
    }
}
