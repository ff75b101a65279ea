/*
 * Store tabs, implicitly 0 to 3, with None last rather than zero.
 */
namespace Planet.Enums.View.Store
{
    public enum StoreType
    {
        Product,
        InAppPurchase,
        FreeCoins,
        None
    }
}
