/// <summary>
///     The project's two-state icon button: Active shows the state in the selected or unselected colours.
/// </summary>
public class UIStateButton : UIIconButton
{
    public bool Active
    {
        get { return IsSelected; }
        set { SetSelectedState(value); }
    }
}
