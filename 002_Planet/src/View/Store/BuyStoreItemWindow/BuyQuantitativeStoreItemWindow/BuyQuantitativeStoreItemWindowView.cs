/*
 * Purchase dialog for an inventory item sold in a chosen quantity between MinValue and the item's
 * MaxStackSize. The text input holds the amount. Typing, the Less and More labels and leaving the
 * field all go through GetInputValue and SetAmountAndPrice, which rewrites the input and shows
 * amount times unit price. When the dialog closes, Closed reports the pressed button together with
 * the amount parsed from the input.
 */
using System;
using Planet.Enums.View;
using Planet.Model.Store;
using Planet.Service.Localization;
using Planet.Tools.Extensions;
using Planet.View.Shared.Windows.DialogWindow;
using Planet.View.UIRootInheritor;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Module;

namespace Planet.View.Store.BuyStoreItemWindow.BuyQuantitativeStoreItemWindow
{
    internal class BuyQuantitativeStoreItemWindowView : BuyStoreItemWindowViewBase, IBuyQuantitativeStoreItemWindowView
    {
        public event Action<WindowButtonType, int> Closed = delegate { };

        /// <summary>
        /// Set from the item's MaxStackSize in Show, and zero until Show runs.
        /// </summary>
        public int MaxValue { get; private set; }

        [Specify("InnerBackground/TextInput")]
        private UIInput _input;
        [Specify("InnerBackground/TextInput/Less")]
        private UILabel _lessLabel;
        [Specify("InnerBackground/TextInput/More")]
        private UILabel _moreLabel;

        public const int MinValue = 1;
        /// <summary>
        /// Captured in the constructor, before Show can move the label, so the position can be
        /// restored when a later item allows a quantity.
        /// </summary>
        private readonly float _priceInitialPosX;
        /// <summary>
        /// Unit price of one item, where a null Cost becomes 0.
        /// </summary>
        private long _price;

        public BuyQuantitativeStoreItemWindowView([Resource("Prefabs/View/Store/BuyQuantitativeStoreItemWindow", ScenePath = "UIRoot/ModalWindowsPanel")] TestableGameObject obj,
            IUIRootInheritor inheritor, ILocalizationService localizationService)
            : base(obj, inheritor, localizationService)
        {
            UIEventListener.Get(_lessLabel.gameObject).onClick += LessLabelOnClick;
            UIEventListener.Get(_moreLabel.gameObject).onClick += go => MoreLabelOnClick();
            EventDelegate.Add(_input.onChange, InputOnChange);
            UIEventListener.Get(_input.gameObject).onSelect += OnSelect;

            _priceInitialPosX = PriceLabel.GetLocalPosition().x;
        }

        public void Show(IInventoryProductStoreItem productStoreItem, int amount)
        {
            _price = productStoreItem.Cost.GetValueOrDefault();
            MaxValue = productStoreItem.Item.MaxStackSize;
            _input.value = amount.ToString();
            // A stack limit of 1 leaves nothing to choose, so the input is hidden and the price
            // label is moved to x 0.
            _input.gameObject.SetActive(MaxValue != MinValue);

            PriceLabel.SetLocalPositionX(MaxValue != MinValue ? _priceInitialPosX : 0);

            ShowInventoryItemIcon(productStoreItem);
            SetAmountAndPrice(amount);
        }

        protected override void OnClosed(WindowButtonType result)
        {
            // Parsed but not clamped here, because InputOnChange and the Less and More labels keep
            // the field within range while it is edited.
            var amount = GetInputValue();
            Closed(result, amount);
        }

        private int GetInputValue()
        {
            int result;
            if (!int.TryParse(_input.value, out result))
            {
                // Text that does not parse, including an empty field or "abc", counts as 1.
                result = MinValue;
            }

            return result;
        }

        private void InputOnChange()
        {
            // An empty field is left alone so the player can clear it before typing, and OnSelect
            // fills it when focus leaves.
            if (string.IsNullOrEmpty(_input.value))
            {
                return;
            }

            var amount = GetInputValue();
            // With MaxValue 10, typing 25 becomes 10, and the price label shows 10 times the unit
            // price.
            amount = Mathf.Clamp(amount, MinValue, MaxValue);
            SetAmountAndPrice(amount);
            _input.defaultText = amount.ToString();
        }

        private void LessLabelOnClick(GameObject go)
        {
            var amount = GetInputValue();
            // At 1, a click on Less does nothing.
            if (amount > MinValue)
            {
                SetAmountAndPrice(--amount);
            }
        }

        private void MoreLabelOnClick()
        {
            var amount = GetInputValue();
            // At MaxValue, a click on More does nothing.
            if (amount < MaxValue)
            {
                SetAmountAndPrice(++amount);
            }
        }

        private void OnSelect(GameObject go, bool state)
        {
            // True means the field gained focus, and only losing focus needs handling.
            if (state)
            {
                return;
            }

            if (string.IsNullOrEmpty(_input.value))
            {
                _input.value = MinValue.ToString();
            }
        }

        private void SetAmountAndPrice(int amount)
        {
            _input.value = amount.ToString();
            // int times long is computed as long, so a large quantity times the price does not
            // overflow int: 3 at a price of 150 shows 450.
            PriceLabel.text = (amount*_price).ToString();
        }
    }
}
