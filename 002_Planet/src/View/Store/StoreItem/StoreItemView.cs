/*
 * Renders one store entry from an IStoreItem model and reports clicks on its background back with
 * that model. Instances are pooled, so Initialize first calls SetDefaultState to undo whatever a
 * previous item left switched on. It then switches on the item type to set labels, icons and
 * anchors for products, packs, in-app purchases and fake in-app purchases. Price icon placement is
 * tied to the price label through SetPriceIconState, and the background's anchors are refreshed at
 * the end so the changed layout is applied. OnPutToPool clears selection and subscribers before
 * the instance is reused.
 */
using System;
using System.Linq;
using Planet.Enums;
using Planet.Enums.Store;
using Planet.Model.Store;
using Planet.Service.Localization;
using Planet.Tools;
using Planet.Tools.NGUIExtensions;
using Planet.View.Game.Shared;
using Planet.View.Shared.PlayerIcon;
using Planet.View.Shared.ToolButton;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using IPoolable = Planet.Tools.Pool.IPoolable;
using AnchorRelative = Planet.Tools.NGUIExtensions.NGUIExtensions.AnchorRelative;

namespace Planet.View.Store.StoreItem
{
	internal class StoreItemView : RuntimeInstantiatedItem, IStoreItemView, IPoolable
    {
	    [Specify]
        private UISprite _background;

		[Specify("BonusAmount")]
		private UISprite _bonusAmountSprite;

		[Specify("BonusAmount/Label")]
        private UILabel _bonusAmountLabel;

		[Specify("ItemIcon")]
        private UISprite _itemIcon;

        [Specify("NameLabel")]
        private UILabel _nameLabel;

        [Specify("PlayerIcon", CreateIfMissing = true)]
        private ILazySpecify<IPlayerIcon> _playerIcon;

		[Specify("PriceIcon")]
        private UISprite _priceIcon;

		[Specify("PriceLabel")]
        private UILabel _priceLabel;

        [Specify("PurchasedAmount")]
        private UILabel _purchasedAmount;

        [Specify("PurchasedIcon")]
        private UISprite _purchasedIcon;

		[Specify("Selection")]
        private UISprite _selectionSprite;

        [Specify("ToolIcon", CreateIfMissing = true)]
        private ILazySpecify<ISpecifyToolIcon> _toolIcon;

		/// <summary>
		/// Fallback sprite for in-app purchases whose own sprite name is not found in the icon
		/// atlas.
		/// </summary>
		private const string InAppPurchaseDefaultSpriteName = "InAppPurchase/$0.99";

		/// <summary>
		/// Fallback sprite for products whose own sprite name is not found in the icon atlas.
		/// </summary>
		private const string ProductDefaultSpriteName = "Product/Default";

		/// <summary>
		/// Built once in the constructor relative to the background; skin packs and in-app
		/// purchases re-anchor the price label to it.
		/// </summary>
		private readonly AnchorAbsolute _defaultLabelAnchor;

		/// <summary>
		/// Price label font size read from the prefab, restored by SetDefaultState after a skin
		/// pack sets the size to 20.
		/// </summary>
		private readonly int _initialLabelSize;

        public event Action<IStoreItem> Clicked;

        /// <summary>
        /// Selection is stored only as the visibility of the selection sprite, which OnPutToPool
        /// turns off.
        /// </summary>
        public bool Selected
        {
            get { return _selectionSprite.enabled; }
            set { _selectionSprite.enabled = value; }
        }

        public IStoreItem StoreItem { get; private set; }

        public void OnGetFromPool()
        {
            Enabled = true;
        }

        public void OnPutToPool()
        {
            _selectionSprite.enabled = false;
            // Drops every subscriber so a reused instance does not notify whoever listened to its
            // previous item.
            Clicked = null;
            Enabled = false;
        }

		public StoreItemView([Zenjector.Module.Resource("Prefabs/View/Store/StoreItem")] TestableGameObject obj, ILocalizationService localizationService) : base(obj)
        {
            // A click anywhere on the background raises Clicked with the current StoreItem.
            UIEventListener.Get(_background.gameObject).onClick += ((@object) => BackgroundOnClick());

			_defaultLabelAnchor = new AnchorAbsolute(_background, 20, -20, 18, 46, AnchorRelative.LeftRightBottom);

			_initialLabelSize = _priceLabel.fontSize;

			((UnityGameObject)Obj).obj.transform.ChangeLabelFont(localizationService.LabelFont);
		}

		/// <summary>
		/// orderIndex is zero-padded to seven digits, e.g. 42 becomes "0000042", so string
		/// comparison of these values follows numeric order for indexes up to 9999999.
		/// purchasedAmount, count and skinTexture are read only by some product branches.
		/// </summary>
		public void Initialize(int orderIndex, ITransform parent, IStoreItem model, int purchasedAmount = -1, int count = -1, Texture skinTexture = null)
        {
            Initialize(parent, orderIndex.ToString("0000000"));

            _nameLabel.text = model.Name;
            _priceLabel.text = model.PriceString;
            StoreItem = model;
	        _itemIcon.spriteName = model.Sprite;

			// Must come before the switch: the branches below only switch elements on or off for
			// their own case and rely on this reset for everything else.
			SetDefaultState();

			switch (model.StoreItemType)
			{
				case StoreItemType.Product:

					var productStoreItem = (IProductStoreItem)model;
					var isPack = productStoreItem.Type == ClientProductType.Pack;
					var isSkinPack = productStoreItem.IsSkinPack;

					// Purchased items drop the price icon and show the purchased mark; packs keep
					// their price label, other products hide it.
					if (productStoreItem.Purchased)
					{
						SetPriceIconState(false);
						_purchasedIcon.enabled = true;

						if (!isPack)
						{
							_priceLabel.enabled = false;
						}
					}
					else if (!isSkinPack)
					{
						// Unpurchased items that are not skin packs detach the price label and
						// center it horizontally, keeping its height.
						_priceLabel.SetAnchor((GameObject)null);
						_priceLabel.cachedTransform.localPosition = new Vector2(0, _priceLabel.cachedTransform.localPosition.y);

						// Prices longer than five characters get a fixed width of 70 and shrink to
						// fit, e.g. "12,500" (six characters) shrinks while "500" resizes freely.
						if (_priceLabel.text.Length > 5)
						{
							_priceLabel.width = 70;
							_priceLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
						}
						else
						{
							_priceLabel.overflowMethod = UILabel.Overflow.ResizeFreely;
						}

						SetPriceIconState(true);
					}

					// Pack handling runs after the purchase checks and can override them, e.g. a
					// skin pack hides the price icon even when unpurchased.
					if (isPack)
					{
						if (isSkinPack)
						{
							SetPriceIconState(false);
							_priceLabel.SetUnifiedAnchor(_defaultLabelAnchor);
							_priceLabel.text = LangResources.Store.SkinPack;
							_priceLabel.fontSize = 20;

							// Progress text such as "3/10" appears only when both counts are
							// positive and the pack is not yet purchased; the defaults of -1 show
							// nothing here.
							if (purchasedAmount > 0 && count > 0)
							{
								if (productStoreItem.Purchased)
								{
									_purchasedIcon.enabled = true;
								}
								else
								{
									_purchasedAmount.text = string.Format("{0}/{1}", purchasedAmount, count);
									_purchasedAmount.enabled = true;
								}
							}
						}
						else if (productStoreItem.Cost == null)
						{
							// Packs without a cost show no price at all.
							SetPriceIconState(false);
							_priceLabel.enabled = false;
						}
					}
					else if (productStoreItem is IInventoryProductStoreItem)
					{
						// Inventory products show the purchased amount as a number and draw the
						// item with the tool icon instead of the sprite icon.
						_purchasedIcon.enabled = false;

						_purchasedAmount.text = purchasedAmount.ToString();
						_purchasedAmount.enabled = true;

						_toolIcon.Value.Enabled = true;
						_itemIcon.enabled = false;
						var inventoryStoreItem = (IInventoryProductStoreItem)productStoreItem;
						_toolIcon.Value.Initialize(inventoryStoreItem.Item, inventoryStoreItem.MetaData);
					}
					else if (productStoreItem.Type == ClientProductType.RentChunk)
					{
						_purchasedIcon.enabled = false;
						_priceLabel.enabled = false;
					}
					else if (productStoreItem.Type == ClientProductType.Skin)
					{
						_itemIcon.enabled = false;
						// Skins replace the sprite icon with a player icon drawn from skinTexture.
						_playerIcon.Value.Enabled = true;
						_playerIcon.Value.Initialize(skinTexture);
					}

					// When the model's sprite is missing from the atlas, the default product
					// sprite is used; non-skin packs instead try to show the first inventory item
					// found inside them.
					if (_itemIcon.atlas.GetSprite(model.Sprite) == null)
					{
						_itemIcon.spriteName = ProductDefaultSpriteName;

						if (isPack && !isSkinPack)
						{
							var productItem = GetFirstItem(productStoreItem);

							if (productItem != null)
							{
								_toolIcon.Value.Initialize(productItem.Item, productItem.MetaData);
								_toolIcon.Value.Enabled = true;
								_itemIcon.enabled = false;
							}
						}
					}

					break;
				case StoreItemType.InAppPurchase:
					var inApp = (IInAppPurchaseStoreItem)model;

					_priceLabel.SetUnifiedAnchor(_defaultLabelAnchor);
					SetPriceIconState(false);

					// Underground builds always show the Free badge whatever the bonus amount;
					// otherwise the badge appears only for a positive bonus.
					if (Constants.IsUndergroundBuild)
					{
						_bonusAmountSprite.gameObject.SetActive(true);
						_bonusAmountLabel.text = LangResources.Common.Free;
					}
					else if (inApp.BonusAmount > 0)
					{
						_bonusAmountSprite.gameObject.SetActive(true);
						_bonusAmountLabel.text = string.Format(LangResources.Store.BonusAmount, inApp.BonusAmount);
					}

					if (_itemIcon.atlas.GetSprite(model.Sprite) == null)
					{
						_itemIcon.spriteName = InAppPurchaseDefaultSpriteName;
					}
					break;
				case StoreItemType.FakeInAppPurchase:
					SetPriceIconState(false);
					_purchasedIcon.enabled = false;
					_priceLabel.enabled = false;
					break;
				default:
					// Unknown types are logged rather than thrown, so the view stays in its
					// default state.
					SLogger.LogException(new ArgumentOutOfRangeException(model.StoreItemType.ToString()));
					break;
			}

			// Refreshes anchors under the background so the anchor changes made above take effect.
			_background.ResetAndUpdateAnchorsRecursivelyDelayed();
		}

		private void SetDefaultState()
		{
			// Each lazy icon is checked with HasValue first, so the reset reads Value only for
			// icons that report one.
			if (_playerIcon.HasValue)
			{
				_playerIcon.Value.Enabled = false;
			}

			if (_toolIcon.HasValue)
			{
				_toolIcon.Value.Enabled = false;
			}

			_itemIcon.enabled = true;
			_bonusAmountSprite.gameObject.SetActive(false);
			_purchasedIcon.enabled = false;
			_purchasedAmount.enabled = false;
			_priceLabel.enabled = true;
			_priceLabel.fontSize = _initialLabelSize;
			SetPriceIconState(true);
		}

		protected virtual void OnClicked()
        {
            // Copies the delegate to a local so it cannot become null between the check and the
            // call.
            var handler = Clicked;
            if (handler != null) 
				handler(StoreItem);
        }

        private void BackgroundOnClick()
        {
            OnClicked();
        }

		/// <summary>
		/// Follows the first sub-item at each level: returns it if it is an inventory item,
		/// otherwise recurses into its own sub-items. Only first children are checked, so a pack
		/// whose first sub-item is a non-inventory item without sub-items yields null even if later
		/// siblings are inventory items.
		/// </summary>
		private static IInventoryProductStoreItem GetFirstItem(IProductStoreItem pack)
        {
            var item = pack.SubItems.FirstOrDefault();
            IInventoryProductStoreItem inventory = null;

            if (item != null)
            {
                inventory = item as IInventoryProductStoreItem ?? GetFirstItem(item);
            }

            return inventory;
        }

		private void SetPriceIconState(bool state)
		{
			_priceIcon.enabled = state;

			// When shown, the price icon is anchored to the price label so it follows the label's
			// position; when hidden, its anchor is cleared.
			if (state)
			{
				_priceIcon.SetAnchor(_priceLabel.cachedTransform);
			}
			else
			{
				_priceIcon.SetAnchor((Transform)null);
			}
		}
	}
}
