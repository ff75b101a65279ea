/*
 * Interactable view contract shown for a GameType that raises Closed with a WindowButtonType and a
 * GameType.
 */
using System;
using Planet.Enums;
using Planet.Enums.View;

namespace Planet.Controller.MainMenu.SinglePlayer
{
    public interface ISingleplayerController : IInteractableViewController
    {
        event Action<WindowButtonType, GameType> Closed;

        void ShowView(GameType gameType);
    }
}
