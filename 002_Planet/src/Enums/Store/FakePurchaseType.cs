/*
 * A single fake purchase kind, FreeCoins, which is also the default 0.
 */
namespace Planet.Enums.Store
{
    public enum FakePurchaseType
    {
        FreeCoins = 0
    }
}
