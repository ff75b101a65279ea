namespace Planet.View.Shared.DropDown.DropDownItem
{
    /// <summary>
    /// Drop-down item whose model is the text it shows.
    /// </summary>
    public interface IStringDropDownItem : IColorDropDownItem<string>
    {
    }
}
