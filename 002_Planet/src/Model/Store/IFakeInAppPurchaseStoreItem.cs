/*
 * Store item carrying a FakePurchaseType that is set through Initialize.
 */
using Planet.Enums.Store;

namespace Planet.Model.Store
{
    public interface IFakeInAppPurchaseStoreItem : IStoreItem
    {
        FakePurchaseType FakePurchaseType { get; }

        void Initialize(FakePurchaseType fakePurchaseType);
    }
}
