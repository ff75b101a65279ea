using protocol;

namespace Planet.View.Shared.DropDown.DropDownItem
{
    /// <summary>
    /// Drop-down item for a spawn zone of the map.
    /// </summary>
    public interface ISpawnZoneDropDownItem : IIconDropDownItem<pSpawnZone>
    {
    }
}
