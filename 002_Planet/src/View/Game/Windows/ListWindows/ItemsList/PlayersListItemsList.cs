/*
 * Lists players as icon items and corrects the scroll position after the background changes.
 */
using Planet.Enums;
using Planet.Model.View.Game.Windows.ListWindows.PlayersListWindow;
using Planet.Tools.Extensions;
using Planet.Tools.NGUIExtensions;
using Planet.View.Factory.IconListItemFactory;
using Planet.View.Game.Shared.ListItem.IconListItem;
using Zenjector;
using Zenjector.Impl;
using protocol;

namespace Planet.View.Game.Windows.ListWindows.ItemsList
{
    internal class PlayersListItemsList : ItemsList<IIconListItem, IPlayersListWindowViewModel>, IPlayersListItemsList
    {
        public PlayersListItemsList(
            TestableGameObject obj,
            IIconListItemFactory listItemFactory,
            ITestableGameObjectEventService testableGameObjectEventService)
            : base(obj, listItemFactory, testableGameObjectEventService)
        { }

        protected override void BackgroundOnChange()
        {
            base.BackgroundOnChange();
            // A delayed scroll is scheduled only when the vertical scrollbar is not at 0, using a
            // tolerance of 0.000001, so a list already at that end is left alone.
            if (UnityEngine.MathU.Approximately(ScrollView.verticalScrollBar.value, 0f, 0.000001f) == false)
                ScrollView.ScrollDelayed(20f, 2);
        }
    }
}
