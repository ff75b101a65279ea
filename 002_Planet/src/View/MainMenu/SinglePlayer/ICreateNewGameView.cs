/*
 * Input, dialog and message window contract for creating a game. Initialize fills two string
 * drop-down lists, one of them for biomes, for the given GameType. Closed hands the subscriber a
 * GameType, three strings and two ints, and Reset clears the form for reuse.
 */
using System;
using System.Collections.Generic;
using Planet.Enums;
using Planet.View.Shared.DropDown.DropDownItem;
using Planet.View.Shared.Windows.DialogWindow;
using Planet.View.Shared.Windows.InputWindow;
using Planet.View.Shared.Windows.MessageWindow;
using Zenjector.Interface;

namespace Planet.View.MainMenu.SinglePlayer
{
    public interface ICreateNewGameView : IInputWindowView, IDialogWindowView, IMessageWindowView
    {
        event Action<GameType, string, string, string, int, int> Closed;

        ITransform DropDownBiomeTransform { get; }
        ITransform DropDownTransform { get; }

        void Initialize(List<IDropDownItem<string>> dropList, List<IDropDownItem<string>> dropListBiomes, GameType gameType);
        void Reset();
    }
}
