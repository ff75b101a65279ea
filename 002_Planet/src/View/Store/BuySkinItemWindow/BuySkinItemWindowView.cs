/*
 * Modal dialog for buying a skin. Show fills in the price, title and buttons and gives the player
 * icon the skin texture. While the window is shown, holding the left mouse button spins that icon
 * each frame from horizontal mouse movement.
 */
using Planet.Model.Store;
using Planet.Service.Localization;
using Planet.View.Shared.PlayerIcon;
using Planet.View.Shared.Windows.DialogWindow;
using Planet.View.UIRootInheritor;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;
using static Planet.Enums.LangResources.Store;
using static Planet.Enums.LangResources.Windows;

namespace Planet.View.Store.BuySkinItemWindow
{
    internal sealed class BuySkinItemWindowView : DialogWindowView, IBuySkinItemWindowView
    {
        [Specify]
        protected override UISprite Background { get; set; }
        [Specify("InnerBackground/PlayerIcon", CreateIfMissing = true)]
        private PlayerIcon _playerIcon;
        [Specify("InnerBackground/PriceLabel")]
        private UILabel _priceLabel;

        /// <summary>
        /// Negative, so the icon turns opposite to the sign of the mouse X axis.
        /// </summary>
        private const float RotationSpeed = -1000f;

        public BuySkinItemWindowView([Resource("Prefabs/View/Store/SkinList/BuySkinItemWindow", ScenePath = "UIRoot/ModalWindowsPanel")] TestableGameObject obj,
            IUIRootInheritor inheritor, IUnityEventService eventService, ILocalizationService localizationService)
            : base(obj, inheritor, localizationService)
        {
            // Places the window 200 units along negative z.
            Position = Vector3.back * 200f;

            // Update is subscribed here and not removed in this class, so EventServiceOnUpdate
            // runs every frame for the life of the view.
            eventService.Update += EventServiceOnUpdate;
        }

        public void Show(IProductStoreItem purchaseStoreItem, Texture skinTexture)
        {
            _priceLabel.text = purchaseStoreItem.PriceString;

            // The second argument is passed as null, and the buttons use the Buy and Close
            // resources.
            SetParameters(purchaseStoreItem.Name, null, Buy, Planet.Enums.LangResources.Windows.Close);
            _playerIcon.Initialize(skinTexture);
        }

        private void EventServiceOnUpdate()
        {
            // Frames where the window is hidden stop here, so mouse input is ignored.
            if (!IsShown)
            {
                return;
            }

            if (Input.GetMouseButton(0))
            {
                // Scaled by frame time so the spin speed does not depend on frame rate: Mouse X
                // 0.5 on a 0.016 s frame gives 0.5 × −1000 × 0.016 = −8.
                _playerIcon.Rotate(Input.GetAxis("Mouse X")*RotationSpeed*Time.deltaTime);
            }
        }
    }
}
