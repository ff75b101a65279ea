/*
 * Mob kinds numbered 0 to 35 without gaps, with Unknown last. Young forms are separate members
 * rather than a flag. Some sit next to the adult (Wolf 20, Wolfling 21) and some do not (Sheep 2,
 * Lamb 10), so the number alone does not give age.
 */
namespace Planet.Enums
{
    public enum MobType
    {
        Pig = 0,
        Chicken = 1,
        Sheep = 2,
        Cow = 3,
        Zombie = 4,
        ZombieBaby = 5,
        Spider = 6,
        Creeper = 7,
        Slime = 8,
        Rabbit = 9,
        Lamb = 10,
        Chick = 11,
        Calf = 12,
        Piglet = 13,
        Skeleton = 14,
        Silverfish = 15,
        Witch = 16,
        Ocelot = 17,
        OcelotKitten = 18,
        Enderman = 19,
        Wolf = 20,
        Wolfling = 21,
        IronGolem = 22,
        ZombiePigman = 23,
        Ghast = 24,
        ZombiePigmanBaby = 25,
        MagmaCube = 26,
        Camel = 27,
        CamelBaby = 28,
        Goat = 29,
        Goatling = 30,
        Ostrich = 31,
        OstrichBaby = 32,
        Scorpion = 33,
        Blaze = 34,
        Unknown = 35
    }
}
