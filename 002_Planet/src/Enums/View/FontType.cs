/*
 * Font backend: Unity is 0, and NGUI follows implicitly as 1.
 */
namespace Planet.Enums.View
{
    public enum FontType
    {
        Unity = 0,
        NGUI
    }
}
