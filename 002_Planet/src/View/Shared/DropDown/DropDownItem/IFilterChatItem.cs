using UnityEngine;

namespace Planet.View.Shared.DropDown.DropDownItem
{
    /// <summary>
    /// Chat filter entry for one language; selected entries are shown in the chat.
    /// </summary>
    public interface IFilterChatItem : IIconDropDownItem<SystemLanguage>
    {
    }
}
