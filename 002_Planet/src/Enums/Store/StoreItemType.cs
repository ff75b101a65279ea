/*
 * Store entry kinds 0 to 3, with Product as 0.
 */
namespace Planet.Enums.Store
{
    public enum StoreItemType
    {
        Product = 0,
        InAppPurchase = 1,
        FakeInAppPurchase = 2,
        Reward = 3
    }
}
