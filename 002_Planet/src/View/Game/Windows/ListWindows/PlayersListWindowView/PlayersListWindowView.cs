/*
 * Lists players in a list window, each row an icon item carrying an EnemyInfo. A row click raises
 * ItemClicked with that info, and the extra button raises GoToFriendsClicked. When the list
 * reports that all loaded rows have been reached, the window raises RequestPlayersList. The info
 * label shows the player count, and a spinner can be shown or hidden.
 */
using System;
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Network.Multiplayer;
using Planet.Model.View.Game.Windows.ListWindows.PlayersListWindow;
using Planet.Service.Localization;
using Planet.View.Game.Windows.ListWindows.ItemsList;
using Planet.View.Game.Shared.ListItem.IconListItem;
using Planet.View.UIRootInheritor;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Game.Windows.ListWindows.PlayersListWindowView
{
    public class PlayersListWindowView : ListWindowView<IIconListItem, IPlayersListWindowViewModel>, IPlayersListWindowView
    {
        [Specify("List")]
        private IPlayersListItemsList _list;
        [Specify("Spinner")]
        protected UISprite Spinner;

        public PlayersListWindowView([Resource("Prefabs/View/Game/Windows/ListWindow", Name = "PlayersList", ScenePath = "UIRoot/Game/Windows")]
            TestableGameObject obj, IUIRootInheritor uiRoot, ILocalizationService localizationService)
            : base(obj, uiRoot, localizationService)
        {
            // Once the list has shown its last page, this asks listeners for more players.
            _list.AllItemsLoaded += ListOnAllItemsLoaded;
        }

        public event Action GoToFriendsClicked;
        public event Action<EnemyInfo> ItemClicked;
        public event Action RequestPlayersList;
        protected override IItemsList<IIconListItem, IPlayersListWindowViewModel> List => _list;

        public override void Refresh()
        {
            // UpdateLabelsAfterRefresh reads List.Model.Items, so refreshing before a model is set
            // returns early.
            if (List.Model == null)
            {
                return;
            }

            base.Refresh();
        }

        public void HideSpinner()
        {
            Spinner.gameObject.SetActive(false);
        }

        public void ShowSpinner()
        {
            Spinner.gameObject.SetActive(true);
        }

        public override IList<IReleasable> Release()
        {
            // Clears this window's own subscribers and adds the list to the base releasables so it
            // is released with the window.
            GoToFriendsClicked = null;
            var releasables = base.Release();
            releasables.Add(_list);
            return releasables;
        }

        private void ListOnAllItemsLoaded()
        {
            RequestPlayersList?.Invoke();
        }

        protected override void AdditionalActionButtonOnClicked()
        {
            OnGoToFriendsClicked();
        }

        protected override void ListOnClicked(IIconListItem item)
        {
            OnItemClicked(item.GetValue<EnemyInfo>());
        }

        protected virtual void OnGoToFriendsClicked()
        {
            GoToFriendsClicked?.Invoke();
        }

        protected override void UpdateLabelsAfterRefresh()
        {
            // Shows the number of players in the current model, for example "Players (42)" style
            // text.
            InfoLabel.text = $"{LangResources.Common.Players} ({List.Model.Items.Count})";
        }

        protected override void UpdateLocalization()
        {
            TitleLabel.text = Planet.Enums.LangResources.Messages.PlayersListTitle;
            ActionButton.Text = LangResources.Common.Refresh;
            AdditionalActionButton.Text = Planet.Enums.LangResources.Friendship.Friends;
        }

        private void OnItemClicked(EnemyInfo info)
        {
            ItemClicked?.Invoke(info);
        }
    }
}
