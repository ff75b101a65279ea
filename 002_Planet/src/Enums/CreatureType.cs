/*
 * Four creature categories numbered 0 to 3; Monster is the default.
 */
namespace Planet.Enums
{
    public enum CreatureType
    {
        Monster = 0,
        Creature = 1,
        WaterCreature = 2,
        Ambient = 3
    }
}
