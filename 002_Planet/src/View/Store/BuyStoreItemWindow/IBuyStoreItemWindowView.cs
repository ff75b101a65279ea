/*
 * Purchase dialog with four Show variants that differ by icon source. A single item uses its own
 * sprite; a pack uses an inventory item icon, a skin texture, or the sprite of another product
 * item.
 */
using Planet.Model.Store;
using Planet.View.Shared.Windows;
using Planet.View.Shared.Windows.DialogWindow;
using UnityEngine;

namespace Planet.View.Store.BuyStoreItemWindow
{
    public interface IBuyStoreItemWindowView : IDialogWindowView
    {
        void ShowItemWithSpriteIcon(IProductStoreItem item);
        void ShowPackWithInventoryItemIcon(IProductStoreItem pack, IInventoryProductStoreItem icon);
        void ShowPackWithSkinIcon(IProductStoreItem pack, Texture skinTexture);
        void ShowPackWithSpriteIcon(IProductStoreItem pack, IProductStoreItem icon);
    }
}
