/*
 * Store product kinds 1 to 4, plus RentChunk at int.MaxValue; no member is 0.
 */
namespace Planet.Enums.Store
{
    public enum ClientProductType
    {
        RemoveAds = 1,
        Pack = 2,
        Skin = 3,
        Item = 4,
        RentChunk = int.MaxValue,
    }
}
