/*
 * Drop-down entry that adds a bool switch for a light background.
 */
using Planet.Tools.Pool;
using Planet.View.Game.Shared;
using Zenjector.Interface;

namespace Planet.View.Shared.DropDown.DropDownItem
{
    public interface IColorDropDownItem<T> : IDropDownItem<T>
    {
        void SetBackgroundColor(bool isLight);
    }
}
