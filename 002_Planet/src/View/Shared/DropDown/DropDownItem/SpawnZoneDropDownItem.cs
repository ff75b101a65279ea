/*
 * A drop-down item for pSpawnZone models, built from its own spawn-zone prefab. It adds no
 * behaviour beyond the icon item it extends.
 */
using protocol;
using Planet.Service.Localization;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Module;

namespace Planet.View.Shared.DropDown.DropDownItem
{
    class SpawnZoneDropDownItem : IconDropDownItem<pSpawnZone>, ISpawnZoneDropDownItem
    {
        #region --Constructors--

        public SpawnZoneDropDownItem([Resource("Prefabs/View/Shared/DropDown/SpawnZoneDropDownItem")] TestableGameObject obj, ILocalizationService localizationService) : base(obj, localizationService)
        {
        }

        #endregion
    }
}
