/*
 * Each contact kind is an even bit index. Its mask sets the bit at that index and its value mask
 * sets the bit just above, so every kind owns two adjacent bits of a short. For InWater (2) the
 * mask is 4 and the value bit is 8; Walled uses bits 10 and 11.
 */
namespace Planet.Enums
{
    public enum BodyContactType
    {
        InLava = 0,
        InWater = 2,
        InFire = 4,
        HeadInWater = 6,
        TouchesCactus = 8,
        Walled = 10
    }

    public enum BodyContactTypeMask : short
    {
        InLava = 1 << (int)BodyContactType.InLava,
        InWater = 1 << (int)BodyContactType.InWater,
        InFire = 1 << (int)BodyContactType.InFire,
        HeadInWater = 1 << (int)BodyContactType.HeadInWater,
        TouchesCactus = 1 << (int)BodyContactType.TouchesCactus,
        Walled = 1 << (int)BodyContactType.Walled,
        All = InLava | InWater | InFire | HeadInWater | TouchesCactus | Walled
    }

    public enum BodyContactValueMask : short
    {
        InLava = 1 << ((int)BodyContactType.InLava + 1),
        InWater = 1 << ((int)BodyContactType.InWater + 1),
        InFire = 1 << ((int)BodyContactType.InFire + 1),
        HeadInWater = 1 << ((int)BodyContactType.HeadInWater + 1),
        TouchesCactus = 1 << ((int)BodyContactType.TouchesCactus + 1),
        Walled = 1 << ((int)BodyContactType.Walled + 1)
    }
}
