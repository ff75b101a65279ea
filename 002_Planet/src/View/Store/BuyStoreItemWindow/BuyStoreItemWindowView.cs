/*
 * Purchase dialog that shows one kind of icon for the product: an atlas sprite, an inventory tool
 * icon or a player skin icon. Each public Show method first calls the overridden SetParameters,
 * which hides every icon and fills the price, title and buttons. It then enables and fills exactly
 * one icon.
 */
using Planet.Model.Store;
using Planet.Service.Localization;
using Planet.View.Shared.PlayerIcon;
using Planet.View.UIRootInheritor;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;
using static Planet.Enums.LangResources.Store;
using static Planet.Enums.LangResources.Windows;

namespace Planet.View.Store.BuyStoreItemWindow
{
    internal class BuyStoreItemWindowView : BuyStoreItemWindowViewBase, IBuyStoreItemWindowView
    {
        [Specify("InnerBackground/PlayerIcon", CreateIfMissing = true)]
        private ILazySpecify<IPlayerIcon> _playerIcon;
        [Specify("InnerBackground/IconSprite")]
        private UISprite _spriteIcon;

        private const string DefaultSpriteName = "Product/Default";

        public BuyStoreItemWindowView([Resource("Prefabs/View/Store/BuyStoreItemWindow", ScenePath = "UIRoot/ModalWindowsPanel")] TestableGameObject obj,
            IUIRootInheritor inheritor, ILocalizationService localizationService)
            : base(obj, inheritor, localizationService)
        {
        }

        public void ShowItemWithSpriteIcon(IProductStoreItem item)
        {
            SetParameters(item);
            SetSpriteIcon(item);
        }

        public void ShowPackWithInventoryItemIcon(IProductStoreItem pack, IInventoryProductStoreItem icon)
        {
            SetParameters(pack);
            SetToolIcon(icon);
        }

        public void ShowPackWithSkinIcon(IProductStoreItem pack, UnityEngine.Texture skinTexture)
        {
            SetParameters(pack);

            // Must be enabled here because SetParameters has just disabled it.
            _playerIcon.Value.Enabled = true;
            _playerIcon.Value.Initialize(skinTexture);
        }

        public void ShowPackWithSpriteIcon(IProductStoreItem pack, IProductStoreItem icon)
        {
            SetParameters(pack);
            SetSpriteIcon(icon);
        }

        protected override void SetParameters(IProductStoreItem productStoreItem)
        {
            // Hiding first keeps an icon from a previous Show from staying visible next to the new
            // one.
            DisableAllIcons();
            base.SetParameters(productStoreItem);
        }

        protected override void SetToolIcon(IInventoryProductStoreItem iconItem)
        {
            // Enabled here because SetParameters disabled it, and the base SetToolIcon only
            // initializes it.
            ToolIcon.Value.Enabled = true;
            base.SetToolIcon(iconItem);
        }

        private void DisableAllIcons()
        {
            // Value is read only when HasValue is true, while the sprite icon, a plain field, is
            // disabled unconditionally.
            if (ToolIcon.HasValue)
            {
                ToolIcon.Value.Enabled = false;
            }
            if (_playerIcon.HasValue)
            {
                _playerIcon.Value.Enabled = false;
            }

            _spriteIcon.enabled = false;
        }

        private void SetSpriteIcon(IProductStoreItem productStoreItem)
        {
            _spriteIcon.enabled = true;
            _spriteIcon.spriteName = productStoreItem.Sprite;

            // If the atlas has no sprite with the product's name, the default product sprite is
            // shown instead.
            if (_spriteIcon.atlas.GetSprite(productStoreItem.Sprite) == null)
            {
                _spriteIcon.spriteName = DefaultSpriteName;
            }
        }
    }
}
