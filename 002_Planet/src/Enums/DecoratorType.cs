/*
 * Decorator kinds numbered 0 to 25 without gaps. Snow alone jumps to 255, so a table indexed by
 * value needs 256 entries to reach it.
 */
namespace Planet.Enums
{
    public enum DecoratorType
    {
        Flower = 0,
        Cactus = 1,
        Grass = 2,
        HighTree = 3,
        StandardTree = 4,
        MegaPineTree = 5,
        MegaSpurceTree = 6,
        CanopyTree = 7,
        ShrubTree = 8,
        MegaJungle = 9,
        Mineable = 10,
        SavannaTree = 11,
        DeadBush = 12,
        SugarCane = 13,
        Mushroom = 14,
        Liquids = 15,
        Lakes = 16,
        Pumpkin = 17,
        Birch = 18,
        MegaBirch = 19,
        DoublePlants = 20,
        HugeMushroom = 21,
        IceSpikes = 22,
        IcePath = 23,
        Clay = 24,
        Sand = 25,
        Snow = 255,
    }
}
