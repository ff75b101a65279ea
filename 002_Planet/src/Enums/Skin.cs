/*
 * Player skins with explicit, gapless values 0 to 23. Red is 0, so an unset skin reads as Red.
 */
namespace Planet.Enums
{
    public enum Skin
    {
        Red = 0,
        Sensei = 1,
        Military = 2,
        Pirate = 3,
        Cop = 4,
        EagleEye = 5,
        Flash = 6,
        Bee = 7,
        Robo = 8,
        Tux = 9,
        Emily = 10,
        Diana = 11,
        Jessica = 12,
        Victoria = 13,
        Rachel = 14,
        Jennifer = 15,
        Lily = 16,
        Mary = 17,
        Caroline = 18,
        Vanessa = 19,
        Vampire = 20,
        Zombie = 21,
        King = 22,
        Queen = 23
    }
}
