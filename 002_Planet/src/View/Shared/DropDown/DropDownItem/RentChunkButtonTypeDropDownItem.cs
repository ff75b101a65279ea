/*
 * A drop-down item for RentChunkButtonType values whose icon draws from the platform atlas. The
 * icon is tinted white when PlatformDependentConstants.IsPlanetCraft is true.
 */
using Planet.Enums.View;
using Planet.Service.Localization;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Module;

namespace Planet.View.Shared.DropDown.DropDownItem
{
    class RentChunkButtonTypeDropDownItem : IconDropDownItem<RentChunkButtonType>, IRentChunkButtonTypeDropDownItem
    {
        #region --Constructors--

        public RentChunkButtonTypeDropDownItem([Resource("Prefabs/View/Shared/DropDown/DropDownItem")] TestableGameObject obj, [Resource("Atlases/Platform/Platform")] UIAtlas atlas, ILocalizationService localizationService) : base(obj, localizationService)
        {
            if (PlatformDependentConstants.IsPlanetCraft)
            {
                Icon.color = Color.white;
            }
            Icon.atlas = atlas;
        }

        #endregion
    }
}
