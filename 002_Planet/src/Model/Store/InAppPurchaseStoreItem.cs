/*
 * Store entry for a real-money purchase that combines the server's pInapp record with the Unity
 * IAP Product. Initialize resolves the displayed price text and a numeric Price from the store
 * metadata, using server values as fallbacks, and then passes the id and coin amount to the base,
 * which names the item. SetBonusAmount is called separately to derive a percentage bonus from a
 * coins-per-price ratio.
 */
using System;
using System.Globalization;
using Planet.Enums;
using Planet.Enums.Store;
using Planet.Tools;
using protocol;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Planet.Model.Store
{
    internal class InAppPurchaseStoreItem : StoreItem, IInAppPurchaseStoreItem
    {
        public int BonusAmount { get; private set; }
        public bool IsVisible { get; private set; }
        public float Price { get; private set; }
        public string SKU { get; private set; }

        public override string PriceString => _priceString;

        public override StoreItemType StoreItemType => StoreItemType.InAppPurchase;

        private string _priceString;

        public void Initialize(pInapp inappPurchase, Product product)
        {
            Sprite = $"InAppPurchase/{inappPurchase.price_string}";
            IsVisible = inappPurchase.is_visible;
            SKU = product.definition.id;

            var productMetadata = product.metadata;
            // The store's localized price text is used when present; the server's price_string
            // replaces it when that text is null or empty.
            _priceString = string.IsNullOrEmpty(productMetadata.localizedPriceString)
                               ? inappPurchase.price_string
                               : productMetadata.localizedPriceString;

            try
            {
                // A nonzero localizedPrice wins; otherwise the price text is parsed as currency in
                // the current culture. If parsing throws, the error is logged and Price keeps its
                // prior value.
                Price = productMetadata.localizedPrice != 0 ? Convert.ToSingle(productMetadata.localizedPrice)
                            : float.Parse(_priceString,
                                          NumberStyles.Currency,
                                          CultureInfo.CurrentCulture);
            }
            catch(Exception ex)
            {
                SLogger.LogError(SLogger.LogComponents.Store, $"Initial string: {_priceString}");
                SLogger.LogException(SLogger.LogComponents.Store, ex);
            }

            // A zero result from either path falls back to the server's numeric price.
            if(Math.Abs(Price) < float.Epsilon) Price = inappPurchase.price;

            if(Constants.IsUndergroundBuild)
            {
                // The strike-through tags are added only after parsing, so they never reach
                // float.Parse.
                _priceString = $"[s]{_priceString}[/s]";
            }

            Initialize(inappPurchase.id, inappPurchase.revenue_amount); //Set Name dependent on RevenueAmount
        }

        public void SetBonusAmount(float ratio)
        {
            // Compares the coins granted with the coins the price would give at this ratio. With
            // Price 2 and ratio 80 (160), 190 coins gives diff 30, 30/160*100 = 18.75, rawPercent
            // 19 and extPercent 20, so BonusAmount is 20; 200 coins gives 25 and extPercent 26, so
            // it stays 25. Without a surplus above 0.001, BonusAmount is left unchanged.
            float diff = RevenueAmount - Price * ratio;
            if(diff > 0.001f)
            {
                int rawPercent = MathU.CeilToInt(diff / (Price * ratio) * 100);
                var extPercent = rawPercent + 1;
                BonusAmount = (extPercent % 10 == 0) ? extPercent : rawPercent;
            }
        }

        public override void SetName()
        {
            Name = $"{RevenueAmount} {LangResources.Store.Coins}";
        }
    }
}
