/*
 * Icon drop-down entry for chat button types that can also show or hide a notification.
 */
using Planet.Enums.View;
using Planet.Tools.Pool;
using Planet.View.Game.Shared;
using Zenjector.Interface;

namespace Planet.View.Shared.DropDown.DropDownItem
{
    public interface IChatButtonTypeDropDownItem : IIconDropDownItem<ChatButtonType>
    {
        void ShowNotification(bool state);
    }
}
