/// <summary>
///     The project's two-state button: Active shows the state in the selected or unselected colours.
/// </summary>
public class UIStateButton : UIButtonAdv
{
    public bool Active
    {
        get { return IsSelected; }
        set { SetSelectedState(value); }
    }
}
