/*
 * Opens the purchase confirmation dialog for a store product and picks how its icon is drawn. Skin
 * packs and ad-removal products use their own sprite. Other packs are drawn from their first
 * sub-item: a skin texture fetched from the skin service, a sprite, or an inventory item icon.
 * Unmatched cases are logged, and the dialog still opens.
 */
using System.Linq;
using Planet.Controller.Shared.AdsTools;
using Planet.Controller.Shared.Windows.DialogWindow;
using Planet.Enums.Store;
using Planet.Model.Store;
using Planet.Service.Skin;
using Planet.Tools;
using Planet.View;
using Planet.View.Store.BuyStoreItemWindow;

namespace Planet.Controller.Store.BuyStoreItemWindow
{
    internal class BuyStoreItemWindowController : DialogWindowController, IBuyStoreItemWindowController
    {
        protected override bool ShowAds
        {
            get
            {
                return false;
            }
        }

        private readonly ISkinService _skinService;
        private readonly IBuyStoreItemWindowView _view;

        public BuyStoreItemWindowController(IViewStack viewStack,
            IBuyStoreItemWindowView view,
            IModalViewStack modalViewStack,
            IAdsToolsController adsToolsController,
            ISkinService skinService)
            : base(viewStack, view, modalViewStack, adsToolsController)
        {
            _view = view;
            _skinService = skinService;
        }

        public virtual void Show(IProductStoreItem productStoreItem)
        {
            // This check comes before IsPack, so a skin pack takes the sprite branch even if it
            // also counts as a pack.
            if (productStoreItem.IsSkinPack || productStoreItem.Type == ClientProductType.RemoveAds)
            {
                _view.ShowItemWithSpriteIcon(productStoreItem);
            }
            else if (productStoreItem.IsPack)
            {
                // First() throws on a pack with no sub-items. Only the first sub-item decides the
                // icon.
                var subItem = productStoreItem.SubItems.First();
                switch (subItem.Type)
                {
                    case ClientProductType.Skin:
                        _view.ShowPackWithSkinIcon(productStoreItem, _skinService.GetSkinTextureBySkinProductId(subItem.ProductId));
                        break;
                    case ClientProductType.RemoveAds:
                        _view.ShowPackWithSpriteIcon(productStoreItem, subItem);
                        break;
                    case ClientProductType.Item:
                        _view.ShowPackWithInventoryItemIcon(productStoreItem,
                            (IInventoryProductStoreItem)subItem);
                        break;
                    default:
                        SLogger.LogError(SLogger.LogComponents.Store, subItem.Type + " can't be used here");
                        break;
                }
            }
            else
            {
                SLogger.LogError(SLogger.LogComponents.Store, "Something went wrong. Both conditions didn't work", true);
            }
            // Runs on every path, including the logged error paths, so the dialog opens even when
            // no icon was set.
            ShowView();
        }
    }
}
