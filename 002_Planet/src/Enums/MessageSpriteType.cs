/*
 * Sprite shown with a message: none (0) or death (1).
 */
namespace Planet.Enums
{
    public enum MessageSpriteType
    {
        None = 0,
        Death = 1
    }
}
