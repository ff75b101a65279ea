/*
 * Shows the confirmation dialog for buying one skin. Show stores the offered product in Model,
 * opens the dialog through the base class, and then fills the view with the product and its skin
 * texture. Ads stay off for this dialog.
 */
using Planet.Controller.Shared.AdsTools;
using Planet.Controller.Shared.Windows.DialogWindow;
using Planet.Model.Store;
using Planet.View;
using Planet.View.Store.BuySkinItemWindow;
using UnityEngine;

namespace Planet.Controller.Store.BuySkinItemWindow
{
    internal class BuySkinItemWindowController : DialogWindowController, IBuySkinItemWindowController
    {
        protected override bool ShowAds
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The store controller reads this after the dialog closes to learn which product to buy.
        /// It holds the last value passed to Show.
        /// </summary>
        public IProductStoreItem Model { get; private set; }

        private readonly IBuySkinItemWindowView _view;

        public BuySkinItemWindowController(IViewStack viewStack,
            IBuySkinItemWindowView view,
            IModalViewStack modalViewStack,
            IAdsToolsController adsToolsController)
            : base(viewStack, view, modalViewStack, adsToolsController)
        {
            _view = view;
        }

        public void Show(IProductStoreItem purchaseStoreItem, Texture skinTexture)
        {
            Model = purchaseStoreItem;
            ShowView();
            _view.Show(purchaseStoreItem, skinTexture);
        }
    }
}
