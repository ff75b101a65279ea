/*
 * Runtime-created list entry for one saved game. It is built under a parent inside a scroll view
 * together with its screenshot, and it reports which action was clicked along with itself as
 * IListItem.
 */
using System;
using Planet.Tools.FileProcessing;
using Planet.View.Enums;
using Planet.View.Game.Shared;
using Planet.View.Game.Shared.ListItem;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.MainMenu.Singleplayer.SavedGameListItem
{
    public interface ISavedGameListItem : IListItem, IRuntimeInstantiatedItem
    {
        event Action<SavedGameListItemActionType, IListItem> Clicked;
        void Initialize(ITransform parent, string name, ISavedGame savedGame, UIScrollView uiScrollView, Texture2D screenshot);
    }
}
