/*
 * Tells a moving tile (0) from a moving entity (1).
 */
namespace Planet.Enums
{
    public enum EnumMovingObjectType
    {
        Tile = 0,
        Entity = 1
    }
}
