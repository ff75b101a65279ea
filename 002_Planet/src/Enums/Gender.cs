/*
 * Gender values; NotSpecified is 0 and therefore the default.
 */
namespace Planet.Enums
{
    public enum Gender
    {
        NotSpecified = 0,
        Male = 1,
        Female = 2
    }
}
