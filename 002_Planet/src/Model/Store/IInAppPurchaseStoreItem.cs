/*
 * In-app purchase store item built from a protocol pInapp and a Unity IAP Product. It exposes SKU,
 * price and visibility, and a bonus amount set from a ratio.
 */
using protocol;
using UnityEngine.Purchasing;

namespace Planet.Model.Store
{
    public interface IInAppPurchaseStoreItem : IStoreItem
    {
        int BonusAmount { get; }
        bool IsVisible { get; }
        float Price { get; }
        string SKU { get; }

        void Initialize (pInapp inappPurchase, Product product);

        void SetBonusAmount (float ratio);
    }
}
