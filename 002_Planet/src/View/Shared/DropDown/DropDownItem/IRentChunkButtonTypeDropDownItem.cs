using Planet.Enums.View;

namespace Planet.View.Shared.DropDown.DropDownItem
{
    /// <summary>
    /// Drop-down item for an action on rented chunks.
    /// </summary>
    public interface IRentChunkButtonTypeDropDownItem : IIconDropDownItem<RentChunkButtonType>
    {
    }
}
