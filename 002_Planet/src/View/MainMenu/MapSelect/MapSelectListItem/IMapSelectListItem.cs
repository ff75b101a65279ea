/*
 * Runtime-created list entry for one game configuration mode, placed under a parent inside a
 * scroll view. Its height and image are set by separate calls.
 */
using Planet.Model.View.GameConfiguration;
using Planet.View.Game.Shared.ListItem;
using Planet.View.Game.Shared;
using Zenjector.Impl;
using UnityEngine;

namespace Planet.View.MainMenu.MapSelect.MapSelectListItem
{
    public interface IMapSelectListItem : IListItem, IRuntimeInstantiatedItem
    {
        void Initialize(UnityTransform parent, GameConfigurationMode value, UIScrollView uiScrollView);
        void SetHeight(int height);
        void UpdateImage(Texture2D texture);
    }
}
