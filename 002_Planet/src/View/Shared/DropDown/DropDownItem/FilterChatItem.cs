/*
 * Drop-down item whose value is a SystemLanguage, built from the SpawnZoneDropDownItem prefab. Its
 * only override logs the isLight flag as a warning before applying the base background colouring.
 */
using Planet.Service.Localization;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Module;

namespace Planet.View.Shared.DropDown.DropDownItem
{
    internal class FilterChatItem : IconDropDownItem<SystemLanguage>, IFilterChatItem
    {
        public FilterChatItem([Resource("Prefabs/View/Shared/DropDown/SpawnZoneDropDownItem")] TestableGameObject obj, ILocalizationService localizationService) : base(obj, localizationService)
        {
        }

        public override void SetBackgroundColor(bool isLight)
        {
            Debug.LogWarning(isLight);
            
            base.SetBackgroundColor(isLight);
        }
    }
}
