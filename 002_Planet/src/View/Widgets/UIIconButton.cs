/// <summary>
///     The project's button with an icon; it behaves as UIButtonAdv.
/// </summary>
public class UIIconButton : UIButtonAdv
{
}
