/*
 * Store entry for a purchase-like offer that has no real product and shows no price. Initialize
 * records the offer type and its sprite path first, because the base Initialize call at once runs
 * SetName, which reads FakePurchaseType.
 */
using System;
using Planet.Enums;
using Planet.Enums.Store;
using Planet.Tools;

namespace Planet.Model.Store
{
    internal class FakeInAppPurchaseStoreItem : StoreItem, IFakeInAppPurchaseStoreItem
    {
        public FakePurchaseType FakePurchaseType { get; private set; }
        public override string PriceString => null;
        public override StoreItemType StoreItemType => StoreItemType.FakeInAppPurchase;

        public void Initialize(FakePurchaseType fakePurchaseType)
        {
            FakePurchaseType = fakePurchaseType;
            Sprite = $"InAppPurchase/{fakePurchaseType}";

            Initialize(int.MinValue, int.MinValue); //Set Name dependent on FakePurchaseType
        }

        public override void SetName()
        {
            // Only FreeCoins has a localized name; any other type is logged as an exception and
            // labeled "Missing".
            if(FakePurchaseType == FakePurchaseType.FreeCoins)
                Name = LangResources.Store.FreeCoins;
            else
            {
                SLogger.LogException(new ArgumentOutOfRangeException());
                Name = "Missing";
            }
        }
    }
}
