/*
 * System message severities, rising from Message (0) to Error (2).
 */
namespace Planet.Enums
{
    public enum SystemMessagesType
    {
        Message = 0,
        Warning = 1,
        Error = 2
    }
}
