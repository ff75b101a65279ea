/*
 * Help view initialized with a help type and a button action count, which reports button presses
 * as HelpType.
 */
using System;
using Planet.Enums.View;

namespace Planet.View.MainMenu.OnlineHelpView
{
    public interface IOnlineHelpView : IOffsettableView
    {
        event Action<HelpType> ButtonClicked;

        void Initialize(HelpType type, int buttonsActionsCount);
    }
}
