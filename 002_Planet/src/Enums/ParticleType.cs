/*
 * Particle effect kinds with explicit, gapless values 0 to 13. Torch is 0 and therefore the
 * default.
 */
namespace Planet.Enums
{
    public enum ParticleType
    {
        Torch = 0,
        Furnace = 1,
        Lava = 2,
        BrewingStand = 3,
        Explosion = 4,
        Fertilizer = 5,
        PrivateChest = 6,
        Splash = 7,
        FireBlock = 8,
        RedstoneWire = 9,
        LitRedstoneOre = 10,
        RedstoneTorch = 11,
        Cauldron = 12,
        ExplosionCauldron = 13
    }
}
