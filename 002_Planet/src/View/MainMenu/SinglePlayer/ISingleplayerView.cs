/*
 * Interactable view that lists saved games in a scroll view and raises an event for its create
 * button.
 */
using System;
using System.Collections.Generic;
using Planet.Tools.NGUIExtensions;
using Planet.View.MainMenu.Singleplayer.SavedGameListItem;

namespace Planet.View.MainMenu.SinglePlayer
{
    public interface ISingleplayerView : IInteractableView
    {
        event Action CreateButtonClicked;

        UIScrollViewAdv ScrollView { get; }

        /// <summary>
        /// removeIndex defaults to -1, a value that no list position can take.
        /// </summary>
        void Initialize(IList<ISavedGameListItem> list, int removeIndex = -1);
    }
}
