/*
 * Drop-down item with a string value that uses ColorDropDownItem's behaviour unchanged and
 * supplies only its own prefab.
 */
using Planet.Service.Localization;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Module;

namespace Planet.View.Shared.DropDown.DropDownItem
{
    internal class StringDropDownItem : ColorDropDownItem<string>, IStringDropDownItem, IColorDropDownItem<string>
    {
        public StringDropDownItem([Resource("Prefabs/View/Shared/DropDown/StringDropDownItem")]TestableGameObject obj, ILocalizationService localizationService)
            : base(obj, localizationService)
        {

        }
    }
}
