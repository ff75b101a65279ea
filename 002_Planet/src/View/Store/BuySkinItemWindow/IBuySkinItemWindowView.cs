/*
 * Dialog window that is shown for a product store item together with a skin texture.
 */
using Planet.Model.Store;
using Planet.View.Shared.Windows;
using Planet.View.Shared.Windows.DialogWindow;
using UnityEngine;

namespace Planet.View.Store.BuySkinItemWindow
{
    public interface IBuySkinItemWindowView : IDialogWindowView
    {
        void Show(IProductStoreItem purchaseStoreItem, Texture skinTexture);
    }
}
