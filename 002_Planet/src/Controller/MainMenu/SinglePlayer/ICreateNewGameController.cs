/*
 * Interactable view contract shown for a GameType, with a Reset call. Closed reports a GameType,
 * three strings and two ints.
 */
using System;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Tools;
using Zenjector.Interface;

namespace Planet.Controller.MainMenu.SinglePlayer
{
    public interface ICreateNewGameController : IInteractableViewController
    {
        event Action<GameType, string, string, string, int, int> Closed;

        void Reset();
        void Show(GameType gameType);
    }
}
