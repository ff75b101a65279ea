/*
 * Chat message kinds numbered 0 to 2: player message, system, death.
 */
namespace Planet.Enums.View
{
    public enum ChatMessageType
    {
        Message = 0,
        System = 1,
        Death = 2
    }
}
